using UnityEngine;

/// <summary>
/// Plays the music on its AudioSource.
/// </summary>
[RequireComponent (typeof (AudioSource))]
public class scrAudioSequencer : MonoBehaviour
{
	private static scrAudioSequencer s_Instance = null;
	
	public AudioClip m_ThemeMusic;
	public AudioClip m_LevelMusic;
	
	/// <summary>
	/// Null when the scene has none.
	/// </summary>
	public static scrAudioSequencer Instance
	{
		get { return s_Instance; }
	}
	
	void Awake()
	{
		s_Instance = this;
	}
	
	public void PlayThemeMusic()
	{
		PlayMusic(m_ThemeMusic);
	}
	
	public void PlayLevelMusic()
	{
		PlayMusic(m_LevelMusic);
	}
	
	private void PlayMusic(AudioClip a_Clip)
	{
		AudioSource l_Source = GetComponent<AudioSource>();
		l_Source.clip = a_Clip;
		l_Source.Play();
		Debug.Log("Playing music [" + a_Clip.name + "].");
	}
}
