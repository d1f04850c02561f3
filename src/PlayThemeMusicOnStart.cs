using UnityEngine;

/// <summary>
/// Starts the theme music when its scene starts, unless m_DontPlay is set.
/// </summary>
public class PlayThemeMusicOnStart : MonoBehaviour
{
	public static bool m_DontPlay;
	
	void Start()
	{
		if (!m_DontPlay && scrAudioSequencer.Instance != null)
		{
			scrAudioSequencer.Instance.PlayThemeMusic();
		}
	}
}
