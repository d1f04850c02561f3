/// <summary>
/// A translated word or phrase put before or after a label's text.
/// </summary>
public class I18nTag
{
	public string m_Text;
}
