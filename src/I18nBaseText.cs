using UnityEngine;

/// <summary>
/// A text translated by I18nManager. It is set up in Awake and shown again whenever the language
/// changes.
/// </summary>
public abstract class I18nBaseText : MonoBehaviour
{
	/// <summary>
	/// The local position at Awake; the key's offsets are added to it.
	/// </summary>
	[HideInInspector] public Vector3 m_OriginalPosition;
	
	void Awake()
	{
		m_OriginalPosition = transform.localPosition;
		I18nManager.OnLanguageChanged += ReloadStringNewLanguage;
		InitialiseI18nText();
	}
	
	void OnDestroy()
	{
		I18nManager.OnLanguageChanged -= ReloadStringNewLanguage;
	}
	
	protected abstract void InitialiseI18nText();
	protected abstract void ReloadStringNewLanguage();
	
	public abstract void UpdateText();
	public abstract void UpdateTextPosition();
	public abstract void UpdateTextMesh();
	
	public abstract void SetText(string a_Text);
	public abstract void SetCharacterSize(float a_CharacterSize);
	public abstract void SetCharacterSpacing(float a_CharacterSpacing);
	public abstract void SetLineSpacing(float a_LineSpacing);
	
	public abstract string GetText();
	public abstract float GetCharacterSize();
	public abstract float GetCharacterSpacing();
	public abstract float GetLineSpacing();
}
