using UnityEngine;

/// <summary>
/// The engine's part that a scene file would hold: objects made in code, and frames run.
/// </summary>
public static class SceneBuilder
{
	public static GameObject Child(GameObject a_Parent, string a_Name)
	{
		GameObject l_Child = new GameObject(a_Name);
		l_Child.transform.parent = a_Parent.transform;
		return l_Child;
	}

	public static T Widget<T>(GameObject a_Parent, string a_Name) where T : Component, new()
	{
		return Child(a_Parent, a_Name).AddComponent<T>();
	}

	/// <summary>
	/// Analytics, a loading screen (hidden) and an audio sequencer with the theme and level music.
	/// </summary>
	public static void AddServices()
	{
		new GameObject("GoogleAnalytics").AddComponent<Google>();
		LoadingScreen l_LoadingScreen = new GameObject("LoadingScreen").AddComponent<LoadingScreen>();
		l_LoadingScreen.m_ScreenRoot = Child(l_LoadingScreen.gameObject, "Root");
		l_LoadingScreen.m_ScreenRoot.SetActive(false);
		GameObject l_Audio = new GameObject("AudioSequencer");
		l_Audio.AddComponent<AudioSource>();
		scrAudioSequencer l_Sequencer = l_Audio.AddComponent<scrAudioSequencer>();
		l_Sequencer.m_ThemeMusic = new AudioClip { name = "ThemeMusic" };
		l_Sequencer.m_LevelMusic = new AudioClip { name = "LevelMusic" };
	}

	/// <summary>
	/// Runs frames of a thirtieth of a second until that much time has passed.
	/// </summary>
	public static void Run(float a_Seconds)
	{
		for (float l_Time = 0f; l_Time < a_Seconds - 0.001f; l_Time += 1f / 30f)
			Host.RunFrame(1f / 30f);
	}
}
