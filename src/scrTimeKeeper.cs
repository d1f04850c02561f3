using UnityEngine;

/// <summary>
/// The frame's times that the game's scripts read. Instance makes one when the scene has none.
/// </summary>
public class scrTimeKeeper : MonoBehaviour
{
	private static scrTimeKeeper s_Instance;
	
	public static scrTimeKeeper Instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(scrTimeKeeper)) as scrTimeKeeper;
				if (s_Instance == null)
					s_Instance = new GameObject("scrTimeKeeper").AddComponent<scrTimeKeeper>();
			}
			return s_Instance;
		}
	}
	
	/// <summary>
	/// Game time this frame, scaled.
	/// </summary>
	public float f_deltaTime
	{
		get { return Time.deltaTime; }
	}
	
	/// <summary>
	/// Real time this frame.
	/// </summary>
	public float f_realDeltaTime
	{
		get { return Time.unscaledDeltaTime; }
	}
	
	/// <summary>
	/// Real time this frame, 0 while UInGUI has the game paused.
	/// </summary>
	public float f_realDeltaTimeWithPause
	{
		get { return UInGUI.s_GamePaused ? 0f : Time.unscaledDeltaTime; }
	}
}
