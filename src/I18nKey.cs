/// <summary>
/// A translated text with the way a label shows it in the current language.
/// </summary>
public class I18nKey
{
	public string m_Text;
	public float m_CharacterSize = 1f;
	public float m_CharacterSpacing;
	public float m_LineSpacing;
	public float m_XOffset;
	public float m_YOffset;
	public TextCase m_TextCase;
	public PrefixSuffixOrder m_PrefixSuffixOrdering;
}
