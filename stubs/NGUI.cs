// Stand-in for the NGUI widgets that the game's screens use: a label, a sprite, a button that keeps
// which colour it shows, and a grid. They draw nothing; they hold what the game gives them.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = string.Empty;
	public bool shrinkToFit;
	public float maxFontSize;
	public float characterSpacing;
	public float lineSpacing;
}

public class UISprite : MonoBehaviour
{
	public string spriteName = string.Empty;
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;

	/// <summary>
	/// Whether the button shows its enabled colour or its disabled one.
	/// </summary>
	public bool showsEnabledColor { get; private set; } = true;

	public void UpdateColor(bool a_Enabled, bool a_Immediate)
	{
		showsEnabledColor = a_Enabled;
	}
}

public class UIGrid : MonoBehaviour
{
}
