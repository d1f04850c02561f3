using System;
using UnityEngine;

/// <summary>
/// Pauses and resumes the game: time stops while it is paused.
/// </summary>
public static class UInGUI
{
	public static event Action OnGamePaused;
	private static void OnGamePausedEvent() { if (OnGamePaused != null) { OnGamePaused(); } }
	public static event Action OnGameUnpaused;
	private static void OnGameUnpausedEvent() { if (OnGameUnpaused != null) { OnGameUnpaused(); } }
	
	public static bool s_GamePaused;
	
	/// <summary>
	/// Pausing a paused game changes nothing and raises nothing.
	/// </summary>
	public static void PauseGameStatic()
	{
		if (s_GamePaused)
			return;
		
		s_GamePaused = true;
		Time.timeScale = 0f;
		OnGamePausedEvent();
	}
	
	public static void UnpauseGameStatic()
	{
		if (!s_GamePaused)
			return;
		
		s_GamePaused = false;
		Time.timeScale = 1f;
		OnGameUnpausedEvent();
	}
}
