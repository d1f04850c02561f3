/*
 * Shows a UILabel built from a centre text, with optional translated prefix and suffix tags and
 * custom prefix and suffix strings around it, in an order chosen by the key. The key and both tags
 * are resolved by name on start-up and on a language change. UpdateText then assembles the string,
 * applies the key's size and spacing, and offsets the label. Setting Text, IntValue or FloatValue
 * rebuilds the label at once.
 */
using System;
using System.Globalization;
using UnityEngine;

[RequireComponent (typeof (UILabel))]
[ExecuteInEditMode]
public class I18nUILabelPrefixSuffix : I18nBaseText
{
	protected override void InitialiseI18nText ()
	{
		ReloadKeyAndTagsFromFile();
	}
	
	protected override void ReloadStringNewLanguage()
	{
		ReloadKeyAndTagsFromFile();
	}
	
	public void ReloadKeyAndTagsFromFile()
	{
		I18nKey l_Key = I18nManager.GetI18nKey(m_I18nKeyName);
		I18nTag l_PrefixTag = I18nManager.GetI18nTag(m_PrefixTagName);
		I18nTag l_SuffixTag = I18nManager.GetI18nTag(m_SuffixTagName);
		// All three are set without a refresh, then the text is built once with everything in
		// place.
		SetI18nKey(l_Key, false);
		SetI18nPrefixTag(l_PrefixTag, false);
		SetI18nSuffixTag(l_SuffixTag, false);
		UpdateText();
	}
	
	public void SetI18nKey(I18nKey a_Key, bool a_UpdateText = true)
	{
		m_I18nKey = a_Key;
		if (a_UpdateText)
			UpdateText();
	}
	
	public void SetI18nPrefixTag(I18nTag a_PrefixTag, bool a_UpdateText = true)
	{
		m_PrefixTag = a_PrefixTag;
		if (a_UpdateText)
			UpdateText();
	}
	
	public void SetI18nSuffixTag(I18nTag a_SuffixTag, bool a_UpdateText = true)
	{
		m_SuffixTag = a_SuffixTag;
		if (a_UpdateText)
			UpdateText();
	}
	
	public override void UpdateText ()
	{
		TextCase l_TextCase = TextCase.None;
		if (m_I18nKey != null)
		{
			l_TextCase = m_I18nKey.m_TextCase;
		}		
		else
		{
			Debug.LogWarning("I18nKey not set for I18nLabelPrefixSuffix [" + this.gameObject + "]!" , this.gameObject);
			// Without a key there is no ordering or style, so the label keeps its current text.
			return;
		}
		
		// The key's text case is passed with each tag lookup.
		string l_Prefix = I18nManager.GetTranslatedString(m_PrefixTag, l_TextCase);
		string l_Suffix = I18nManager.GetTranslatedString(m_SuffixTag, l_TextCase);
		
		// A missing tag yields this marker, which is dropped instead of shown.
		if (l_Prefix == "I18N_NULL_TAG")
		{
			Debug.Log ("Prefix tag is null!");
			l_Prefix = string.Empty;
		}
		
		if (l_Suffix == "I18N_NULL_TAG")
		{
			Debug.Log ("Suffix tag is null!");
			l_Suffix = string.Empty;
		}
		
		string l_TranslatedText = string.Empty;
		string l_PrefixText = string.Empty;
		string l_SuffixText = string.Empty;
		string l_PrefixCustomText = string.Empty;
		string l_SuffixCustomText = string.Empty;
		
		// Each part stays empty unless its show flag is set. The tag flags default to true and the
		// custom-text flags to false.
		if (m_ShowPrefix)
			l_PrefixText = l_Prefix;
		if (m_ShowPrefixText)
			l_PrefixCustomText = m_PrefixText;
		if (m_ShowSuffixText)
			l_SuffixCustomText = m_SuffixText;
		if (m_ShowSuffix)
			l_SuffixText = l_Suffix;
		
		// The ordering fixes the sequence of parts: PrefixCentreSuffix with prefix "$", text "100"
		// and suffix " gold" gives "$100 gold". An ordering not listed here leaves the text empty.
		if (m_I18nKey.m_PrefixSuffixOrdering == PrefixSuffixOrder.CentrePrefixSuffix)
			l_TranslatedText = m_Text + l_PrefixCustomText + l_PrefixText + l_SuffixCustomText + l_SuffixText;
		else if (m_I18nKey.m_PrefixSuffixOrdering == PrefixSuffixOrder.CentreSuffixPrefix)
			l_TranslatedText = m_Text + l_SuffixCustomText + l_SuffixText + l_PrefixCustomText + l_PrefixText;
		else if (m_I18nKey.m_PrefixSuffixOrdering == PrefixSuffixOrder.PrefixCentreSuffix)
			l_TranslatedText = l_PrefixText + l_PrefixCustomText + m_Text + l_SuffixCustomText + l_SuffixText;
		else if (m_I18nKey.m_PrefixSuffixOrdering == PrefixSuffixOrder.PrefixSuffixCentre)
			l_TranslatedText = l_PrefixText + l_PrefixCustomText + l_SuffixText + l_SuffixCustomText + m_Text;
		else if (m_I18nKey.m_PrefixSuffixOrdering == PrefixSuffixOrder.SuffixCentrePrefix)
			l_TranslatedText = l_SuffixText + l_PrefixCustomText + m_Text + l_SuffixCustomText + l_PrefixText;
		else if (m_I18nKey.m_PrefixSuffixOrdering == PrefixSuffixOrder.SuffixPrefixCentre)
			l_TranslatedText = l_SuffixText + l_PrefixCustomText + l_PrefixText + l_SuffixCustomText + m_Text;
		
		SetText(l_TranslatedText);
		if (GetText() != l_TranslatedText)	
			Debug.LogError("I18nUILabelPrefixSuffix's text on [" + this.gameObject + "] is not the same as the translation string! Is now [" + GetText() + "], should be [" + l_TranslatedText + "].", this.gameObject);
			
		if (m_I18nKey != null)
		{
			SetCharacterSize(m_I18nKey.m_CharacterSize);
			SetCharacterSpacing(m_I18nKey.m_CharacterSpacing);
			SetLineSpacing(m_I18nKey.m_LineSpacing);
		}
		
		UpdateTextMesh();     
		
		UpdateTextPosition();
	}
	
	public override void UpdateTextPosition ()
	{
		if (Application.isPlaying && m_I18nKey != null)
		{
	        Vector3 l_NewPosition = m_OriginalPosition;
			l_NewPosition.x += m_I18nKey.m_XOffset;
			l_NewPosition.y += m_I18nKey.m_YOffset;
			transform.localPosition = l_NewPosition;
		}
	}
	
	public override void SetText(string a_Text)
	{
		Label.text = a_Text;	
		// Keeps a copy of the assembled string in m_CombinedText.
		m_CombinedText = a_Text;
	}
	
	public override void SetCharacterSize(float a_CharacterSize)
	{
		if (Label.shrinkToFit)
		{
			Label.maxFontSize = a_CharacterSize;
		}
		else
		{
			this.Label.transform.localScale = new Vector3(a_CharacterSize, a_CharacterSize, 1.0F);
		}
	}
	
	public override void SetCharacterSpacing(float a_CharacterSpacing)
	{
		Label.characterSpacing = a_CharacterSpacing;
	}
	
	public override void SetLineSpacing(float a_LineSpacing)
	{
		Label.lineSpacing = a_LineSpacing;
	}
	
	public override string GetText()
	{
		return Label.text;	
	}
	
	public override float GetCharacterSize()
	{
		return this.Label.transform.localScale.x;
	}
	
	public override float GetCharacterSpacing()
	{
		return Label.characterSpacing;
	}
	
	public override float GetLineSpacing()
	{
		return Label.lineSpacing;
	}
	
	public UILabel Label
	{
		get
		{
			if (m_UILabel == null)
				m_UILabel = GetComponent<UILabel>();
			
			return m_UILabel;
		}
		set
		{
			m_UILabel = value;
		}
	}
	
	public string Text
	{
		get
		{
			return m_Text;
		}
		set
		{
			// Setting the centre text rebuilds the whole label right away.
			m_Text = value;
			UpdateText();
		}
	}
	
	public float FloatValue
	{
		get
		{
			float l_FloatValue = float.NaN;
			// On a parse failure TryParse writes 0, so the NaN default is never returned.
			float.TryParse(Text, out l_FloatValue);
			return l_FloatValue;
		}
		set
		{
			// N0 rounds to a whole number with group separators, e.g. 1234.6 gives "1,235" under
			// an English culture, so fractions are lost when read back.
			Text = value.ToString("N0");
		}
	}
	
	public int IntValue
	{
		get
		{
			int l_IntValue = Int32.MinValue;
			// Group separators, as the setter writes them, are allowed. On failure TryParse sets 0,
			// replacing the MinValue default.
			Int32.TryParse(Text, NumberStyles.Integer | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out l_IntValue);
			return l_IntValue;
		}
		set
		{
			// Same format as FloatValue, e.g. 12345 gives "12,345" under an English culture.
			Text = value.ToString("N0");
		}
	}
	
	private I18nKey m_I18nKey;
	
	private I18nTag m_PrefixTag;
	private I18nTag m_SuffixTag;
		
	[HideInInspector] public string m_I18nKeyName;

	[HideInInspector] public string m_PrefixTagName;
	[HideInInspector] public string m_SuffixTagName;
	
	[HideInInspector] public string m_Text;
	[HideInInspector] public string m_PrefixText;
	[HideInInspector] public string m_SuffixText;
	[HideInInspector] public bool m_ShowPrefixText;
	[HideInInspector] public bool m_ShowSuffixText;
	
	/// <summary>
	/// Holds the last string written by SetText, with prefix and suffix included.
	/// </summary>
	[HideInInspector] public string m_CombinedText;
		
	[HideInInspector] public bool m_ShowPrefix = true;
	[HideInInspector] public bool m_ShowSuffix = true;
	
	private UILabel m_UILabel;

	public override void UpdateTextMesh() { }
}
