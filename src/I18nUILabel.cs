/*
 * Shows a translated string on the sibling UILabel, in the editor as well. The key is looked up by
 * name on start-up and on a language change. UpdateText then writes the translation, checks the
 * label kept it, applies the key's size and spacing, and offsets the label from its original
 * position.
 */
using UnityEngine;

[RequireComponent (typeof (UILabel))]
[ExecuteInEditMode]
public class I18nUILabel : I18nBaseText
{
	protected override void InitialiseI18nText ()
	{
		ReloadKeyFromFile();
	}
	
	protected override void ReloadStringNewLanguage()
	{
		ReloadKeyFromFile();
	}
	
	public void ReloadKeyFromFile()
	{
		I18nKey l_Key = I18nManager.GetI18nKey(m_I18nKeyName);
		SetI18nKey(l_Key);
	}
	
	public void SetI18nKey(I18nKey a_Key, bool a_UpdateText = true)
	{
		m_I18nKey = a_Key;
		if (a_UpdateText)
			UpdateText();
	}
	
	public override void UpdateText ()
	{
		string l_TranslatedText = string.Empty;
		
		// Check the key is valid
	    if (m_I18nKey == null)
		{
			// A missing key puts this marker text on the label in place of a translation.
			l_TranslatedText = "I18N_NULL_KEY";
			Debug.LogError("I18n Key not configured for I18nUILabel [" + this.gameObject + "]!" , this.gameObject);
		}
		else
		{
			// Replace the text with the lookup function
	        l_TranslatedText = I18nManager.GetTranslatedString(m_I18nKey);
		}
		
		if (l_TranslatedText == "I18N_NULL_TAG")
			Debug.LogError("TAG Not configured for this I18nUILabel!", this.gameObject);
		
		SetText(l_TranslatedText);
		// Reads the label back to catch any case where it did not keep the string as written.
		if (GetText() != l_TranslatedText)	
			Debug.LogError("I18nUILabel's text on [" + this.gameObject.name + "] is not the same as the translation string! Is now [" + GetText() + "], should be [" + l_TranslatedText + "].", this.gameObject);
		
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
		// Runs only in play mode, so edit-mode instances keep their placed position. Offsets add
		// to m_OriginalPosition, not to the current position, so repeated calls don't pile up:
		// (10, 5) with offsets (2, -1) gives (12, 4).
		if (Application.isPlaying && m_I18nKey != null)
		{
	        Vector3 l_NewPosition = m_OriginalPosition;
			l_NewPosition.x += m_I18nKey.m_XOffset;
			l_NewPosition.y += m_I18nKey.m_YOffset;
			transform.localPosition = l_NewPosition;
		}
	}
	
	public override void SetText(string text)
	{
		Label.text = text;	
	}
	
	public override void SetCharacterSize(float characterSize)
	{
		// With shrink-to-fit, the size caps the font size; otherwise it becomes a uniform x/y
		// scale of the label's transform.
		if (Label.shrinkToFit)
		{
			Label.maxFontSize = characterSize;
		}
		else
		{
			this.Label.transform.localScale = new Vector3(characterSize, characterSize, 1.0F);
		}
	}
	
	public override void SetCharacterSpacing(float characterSpacing)
	{
		Label.characterSpacing = characterSpacing;
	}
	
	public override void SetLineSpacing(float lineSpacing)
	{
		Label.lineSpacing = lineSpacing;
	}
	
	public override string GetText()
	{
		return Label.text;	
	}
	
	public override float GetCharacterSize()
	{
		// Reads the scale, so in shrink-to-fit mode this does not return the value
		// SetCharacterSize wrote.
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
	
	public I18nKey GetKey()
	{
		return m_I18nKey;
	}
	
	public UILabel Label
	{
		get
		{
			// Fetched on first use and cached; RequireComponent makes sure a UILabel is present.
			if (m_UILabel == null)
				m_UILabel = GetComponent<UILabel>();
			
			return m_UILabel;
		}
		set
		{
			m_UILabel = value;
		}
	}
	
	
	private I18nKey m_I18nKey;
	[HideInInspector] public string m_I18nKeyName;	
	private UILabel m_UILabel;
	public override void UpdateTextMesh() { }
}
