// Stand-in for the Kamcord video recorder SDK. It records nothing: it keeps whether it is recording or
// paused and the settings that are read back, and logs each call. Its views tell the listeners that they
// appeared; the other callbacks are the host's to call.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Declares the callbacks Kamcord raises on registered listeners. ShowView and ShowWatchView walk a
/// copy of the listener list, so a listener may add or remove itself inside its callback. Clear
/// drops every listener as well as the recorded state and settings.
/// </summary>
public interface KamcordCallbackInterface
{
	void KamcordViewDidAppear();
	void KamcordViewWillDisappear();
	void KamcordViewDidDisappear();
	void KamcordWatchViewDidAppear();
	void KamcordWatchViewWillDisappear();
	void KamcordWatchViewDidDisappear();
	void MoviePlayerDidAppear();
	void MoviePlayerDidDisappear();
	void PushNotifCallToActionButtonPressed();
	void ShareButtonPressed();
	void VideoFinishedUploading(bool success);
	void VideoThumbnailReadyAtFilePath(string filepath);
	void VideoWillBeginUploading(string url);
}

public static class Kamcord
{
	public enum YouTubeVideoCategory { Games, }

	private static readonly List<KamcordCallbackInterface> s_Listeners = new List<KamcordCallbackInterface>();

	public static bool isRecording { get; private set; }
	public static bool isPaused { get; private set; }
	public static string backgroundSound { get; private set; }
	public static bool automaticAudioRecordingOff { get; private set; }
	public static string defaultTitle { get; private set; }
	public static string youTubeDescription { get; private set; }
	public static string facebookAppID { get; private set; }
	public static string facebookTitle { get; private set; }

	public static void AddListener(KamcordCallbackInterface a_Listener)
	{
		s_Listeners.Add(a_Listener);
	}

	public static void RemoveListener(KamcordCallbackInterface a_Listener)
	{
		s_Listeners.Remove(a_Listener);
	}

	public static void StartRecording()
	{
		Debug.Log("Kamcord: StartRecording");
		isRecording = true;
		isPaused = false;
	}

	public static void StopRecording()
	{
		Debug.Log("Kamcord: StopRecording");
		isRecording = false;
		isPaused = false;
	}

	public static void Pause()
	{
		Debug.Log("Kamcord: Pause");
		isPaused = true;
	}

	public static void Resume()
	{
		Debug.Log("Kamcord: Resume");
		isPaused = false;
	}

	public static void ShowView()
	{
		Debug.Log("Kamcord: ShowView");
		foreach (KamcordCallbackInterface l_Listener in s_Listeners.ToArray())
			l_Listener.KamcordViewDidAppear();
	}

	public static void ShowWatchView()
	{
		Debug.Log("Kamcord: ShowWatchView");
		foreach (KamcordCallbackInterface l_Listener in s_Listeners.ToArray())
			l_Listener.KamcordWatchViewDidAppear();
	}

	public static void PlayBackgroundSound(string a_Sound, bool a_Loop)
	{
		Debug.Log("Kamcord: PlayBackgroundSound [" + a_Sound + "], loop [" + a_Loop + "]");
		backgroundSound = a_Sound;
	}

	public static void TurnOffAutomaticAudioRecording(bool a_Off)
	{
		Debug.Log("Kamcord: TurnOffAutomaticAudioRecording [" + a_Off + "]");
		automaticAudioRecordingOff = a_Off;
	}

	public static void SetDefaultTitle(string a_Title)
	{
		Debug.Log("Kamcord: SetDefaultTitle [" + a_Title + "]");
		defaultTitle = a_Title;
	}

	public static void SetYouTubeVideoCategory(YouTubeVideoCategory a_Category)
	{
		Debug.Log("Kamcord: SetYouTubeVideoCategory [" + a_Category + "]");
	}

	public static void SetYouTubeSettings(string a_Description, string a_Tags)
	{
		Debug.Log("Kamcord: SetYouTubeSettings [" + a_Tags + "]");
		youTubeDescription = a_Description;
	}

	public static void SetFacebookAppID(string a_AppID)
	{
		Debug.Log("Kamcord: SetFacebookAppID [" + a_AppID + "]");
		facebookAppID = a_AppID;
	}

	public static void SetFacebookSettings(string a_Title, string a_Caption, string a_Description)
	{
		Debug.Log("Kamcord: SetFacebookSettings [" + a_Title + "]");
		facebookTitle = a_Title;
	}

	internal static void Clear()
	{
		s_Listeners.Clear();
		isRecording = isPaused = automaticAudioRecordingOff = false;
		backgroundSound = defaultTitle = youTubeDescription = facebookAppID = facebookTitle = null;
	}
}
