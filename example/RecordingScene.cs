using System;
using UnityEngine;

/// <summary>
/// The video recorder in the level: its manager with six button parents, and the wave popup.
/// </summary>
public static class RecordingScene
{
	private static WaveNumberPopup s_Popup;
	private static string s_Printed;

	public static KamcordManager Build(out WaveNumberPopup a_Popup)
	{
		GameObject l_Object = new GameObject("KamcordManager");
		l_Object.SetActive(false);
		KamcordManager l_Manager = l_Object.AddComponent<KamcordManager>();
		l_Manager.m_VideosButtonParent = SceneBuilder.Child(l_Object, "VideosButton");
		SceneBuilder.Widget<UILabel>(l_Manager.m_VideosButtonParent, "Label").text = "Videos";
		l_Manager.m_RecordButtonParent = SceneBuilder.Child(l_Object, "RecordButton");
		l_Manager.m_PauseButtonParent = SceneBuilder.Child(l_Object, "PauseButton");
		l_Manager.m_ResumeButtonParent = SceneBuilder.Child(l_Object, "ResumeButton");
		l_Manager.m_StopButtonParent = SceneBuilder.Child(l_Object, "StopButton");
		l_Manager.m_ShareButtonParent = SceneBuilder.Child(l_Object, "ShareButton");
		l_Object.SetActive(true);

		GameObject l_PopupObject = new GameObject("WaveNumberPopup");
		l_PopupObject.SetActive(false);
		a_Popup = l_PopupObject.AddComponent<WaveNumberPopup>();
		a_Popup.m_WaveLabel = SceneBuilder.Widget<UILabel>(l_PopupObject, "Label");
		return l_Manager;
	}

	/// <summary>
	/// Builds the recorder into the level and tells it that the game starts.
	/// </summary>
	public static void Start()
	{
		Build(out s_Popup);
		KamcordManager.GameStarting();
	}

	/// <summary>
	/// The state, the SDK's flags and the buttons shown, when any changed.
	/// </summary>
	private static void PrintIfChanged()
	{
		Transform l_Parent = KamcordManager.Instance.transform;
		string l_Line = KamcordManager.Instance.m_CurrentState + " | recording " + Kamcord.isRecording + ", paused " + Kamcord.isPaused + " | buttons:";
		for (int i = 0; i < l_Parent.childCount; i++)
			l_Line += l_Parent.GetChild(i).gameObject.activeSelf ? " " + l_Parent.GetChild(i).name : string.Empty;
		if (l_Line != s_Printed)
			Console.WriteLine(Time.realtimeSinceStartup.ToString("0.000").PadLeft(7) + "s  " + l_Line);
		s_Printed = l_Line;
	}

	/// <summary>
	/// Frames at 30 a second, printing each change.
	/// </summary>
	private static void Frames(float a_Seconds)
	{
		for (float l_Time = 0f; l_Time < a_Seconds - 0.001f; l_Time += 1f / 30f)
		{
			Host.RunFrame(1f / 30f);
			PrintIfChanged();
		}
	}

	/// <summary>
	/// Frames until the SDK's pause flag reads so, a second at most.
	/// </summary>
	private static void FramesUntilPaused(bool a_Paused)
	{
		for (int i = 0; i < 30 && Kamcord.isPaused != a_Paused; i++)
			Frames(1f / 30f);
	}

	/// <summary>
	/// Capture and gap cycles, a pause during a capture and the unpause, a wave popup during a gap,
	/// the score screen, then a share. A shown Record button is tapped first.
	/// </summary>
	public static void Play()
	{
		GameObject l_Object = KamcordManager.Instance.gameObject;
		PrintIfChanged();
		if (KamcordManager.Instance.m_RecordButtonParent.activeSelf)
			Step("Record button", () => l_Object.SendMessage("StartRecording"));
		Frames(1.5f);
		FramesUntilPaused(false);
		Step("Pause", UInGUI.PauseGameStatic);
		Frames(0.5f);
		Step("Unpause", UInGUI.UnpauseGameStatic);
		Frames(0.5f);
		FramesUntilPaused(true);
		Step("Wave popup", () => s_Popup.ShowPopup(2));
		Frames(0.5f);
		Step("Score screen", KamcordManager.ScoreScreenBeingDisplayed);
		Step("Share, share pressed, upload begins, the view closes", () =>
		{
			l_Object.SendMessage("ShareVideo");
			KamcordManager.Instance.ShareButtonPressed();
			KamcordManager.Instance.VideoWillBeginUploading("file://video.mp4");
			UInGUI.UnpauseGameStatic();
		});
		Frames(0.2f);
	}

	private static void Step(string a_Name, Action a_Step)
	{
		Console.WriteLine("-- " + a_Name + ":");
		a_Step();
		PrintIfChanged();
	}
}
