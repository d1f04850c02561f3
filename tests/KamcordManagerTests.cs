/*
 * Drives a KamcordManager built by RecordingScene through simulated 1/32 s frames. After each step
 * it checks the manager's state, the Kamcord recorder's recording and paused flags, and the text
 * left in the log. Most tests call Start and then advance time with Frames. Tests that must change
 * a setting first, such as the maximum record time, build the scene and call GameStarting
 * themselves. Messages reach the manager through SendMessage, game pause goes through UInGUI's
 * static calls, and Host.Reset separates the phases within one test.
 */
using System.IO;
using UnityEngine;
using Xunit;
using static KamcordManager;
using static KamcordManager.RecordingState;

/// <summary>
/// Frames of 1/32 s, so times add up exactly: GameStarting's recording starts at the 17th frame,
/// then each cycle is 4 frames of capture and 16 of gap.
/// </summary>
public class KamcordManagerTests : EngineTest
{
	private KamcordManager m_Manager;
	private WaveNumberPopup m_Popup;

	private void Start()
	{
		m_Manager = RecordingScene.Build(out m_Popup);
		KamcordManager.GameStarting();
	}

	private static void Frames(float a_Seconds)
	{
		// Runs a_Seconds × 32 frames, so 0.0625 gives 2 frames and 0.5 gives 16; every duration
		// used is a binary fraction, so the product is exact.
		for (int i = 0; i < a_Seconds * 32; i++)
			Host.RunFrame(1f / 32f);
	}

	private void AssertRecorder(RecordingState a_State, bool a_Recording, bool a_Paused)
	{
		// Compares one joined string instead of three values, so a failure shows state, recording
		// and paused side by side.
		Assert.Equal(a_State + " " + a_Recording + " " + a_Paused, m_Manager.m_CurrentState + " " + Kamcord.isRecording + " " + Kamcord.isPaused);
	}

	private void Send(string a_Message)
	{
		m_Manager.gameObject.SendMessage(a_Message);
	}

	private int Count(string a_Text)
	{
		// Splitting yields one more piece than there are matches, so two matching lines give three
		// pieces and a count of 2.
		return Log.Split(a_Text).Length - 1;
	}

	[Fact]
	public void TimeLapseStartsHalfASecondLateWithTheThemeThenCyclesCaptureAndGap()
	{
		Start();
		Assert.EndsWith(" : Green Fields", Kamcord.facebookTitle);
		Assert.Equal(Kamcord.facebookTitle, Kamcord.defaultTitle);
		Assert.NotNull(Kamcord.youTubeDescription);
		Assert.NotNull(Kamcord.facebookAppID);
		// After 16 frames recording has not begun; 2 more frames land inside the first capture,
		// which covers frames 17 to 20.
		Frames(0.5f);
		AssertRecorder(Idle, false, false);
		Frames(0.0625f);
		AssertRecorder(Recording, true, false);
		Assert.True(Kamcord.automaticAudioRecordingOff);
		Assert.StartsWith("Theme", Kamcord.backgroundSound);
		// Frame 22 falls in the gap (frames 21 to 36), which pauses the recorder but keeps the
		// Recording state; frame 34 is still in the gap and frame 38 is in the next capture.
		Frames(0.125f);
		AssertRecorder(Recording, true, true);
		Frames(0.375f);
		AssertRecorder(Recording, true, true);
		Frames(0.125f);
		AssertRecorder(Recording, true, false);
		Frames(2f);
		// Later captures resume the same recording rather than starting new ones.
		Assert.Equal(1, Count("StartRecording"));
	}

	[Fact]
	public void RecordingStopsByItselfAtTheMaxTimeGapsIncluded()
	{
		m_Manager = RecordingScene.Build(out m_Popup);
		m_Manager.m_MaxRecordTimeSeconds = 1;
		KamcordManager.GameStarting();
		// Recording began at frame 17 and the 1 s limit spans 32 frames with gaps counted, so
		// frame 48 is in the second gap and frame 50 is past the limit.
		Frames(1.5f);
		AssertRecorder(Recording, true, true);
		Frames(0.0625f);
		AssertRecorder(Stopped, false, false);
		Assert.Contains("maximum time", Log);
		// A wave popup after the stop must not bring recording back.
		m_Popup.ShowPopup(2);
		Frames(1f);
		AssertRecorder(Stopped, false, false);
		Assert.Equal(1, Count("StartRecording"));
	}

	[Fact]
	public void MultiplayerRecordsFullUnderTheZoneNameAndOffRecordsNothing()
	{
		GameLevelAsyncManager.m_AsyncGameData = new AsyncGameData { m_ZoneNameBeingPlayed = "Iron Pass" };
		Start();
		Frames(2f);
		AssertRecorder(Recording, true, false);
		Assert.DoesNotContain(": Pause", Log);
		Assert.Null(Kamcord.backgroundSound);
		Assert.EndsWith("Multiplayer : Iron Pass", Kamcord.defaultTitle);
		// Multiplayer forces Full for this run without overwriting the saved TimeLapse choice.
		Assert.Equal(_VideoMode.Full, KamcordManager.CurrentVideoMode);
		Assert.Equal(_VideoMode.TimeLapse, KamcordManager.SavedVideoMode);

		Host.Reset();
		KamcordManager.CurrentVideoMode = _VideoMode.Off;
		Start();
		Frames(2f);
		AssertRecorder(Idle, false, false);
		Assert.Equal(string.Empty, Kamcord.defaultTitle);
	}

	[Fact]
	public void GamePausePausesInEitherPhaseAndUnpauseResumesATenthLater()
	{
		Start();
		Frames(0.5625f);
		UInGUI.PauseGameStatic();
		AssertRecorder(Paused, true, true);
		Frames(1f);
		AssertRecorder(Paused, true, true);
		UInGUI.UnpauseGameStatic();
		// After unpausing, the recorder is still paused 2 frames later and capturing 6 frames
		// later.
		Frames(0.0625f);
		AssertRecorder(Paused, true, true);
		Frames(0.125f);
		AssertRecorder(Recording, true, false);

		// Four more frames reach the gap; pausing the game there must not log a Resume when the
		// gap would have ended.
		Frames(0.125f);
		AssertRecorder(Recording, true, true);
		int l_Resumes = Count(": Resume");
		UInGUI.PauseGameStatic();
		Frames(1f);
		AssertRecorder(Paused, true, true);
		Assert.Equal(l_Resumes, Count(": Resume"));
		UInGUI.UnpauseGameStatic();
		Frames(0.1875f);
		Assert.Equal(Recording, m_Manager.m_CurrentState);
	}

	[Fact]
	public void WavePopupDuringAGapBringsBackAWholeCaptureAtOnce()
	{
		Start();
		Frames(0.6875f);
		AssertRecorder(Recording, true, true);
		// At frame 22 the recorder is in a gap; the popup resumes it at once, and it pauses again
		// on the 4th frame after.
		m_Popup.ShowPopup(3);
		AssertRecorder(Recording, true, false);
		Frames(0.09375f);
		AssertRecorder(Recording, true, false);
		Frames(0.03125f);
		AssertRecorder(Recording, true, true);
	}

	[Fact]
	public void ScoreScreenStopsAndAStopIsNotResumedPausedOrStoppedAgain()
	{
		m_Manager = RecordingScene.Build(out m_Popup);
		KamcordManager.ScoreScreenBeingDisplayed();
		Assert.Contains("Cannot stop video in state [Idle]", Log);
		KamcordManager.GameStarting();
		Frames(0.5625f);
		// The immediate pause and unpause leave a delayed resume pending; the 8 frames after the
		// stop let it fire and be refused in Stopped.
		UInGUI.PauseGameStatic();
		UInGUI.UnpauseGameStatic();
		KamcordManager.ScoreScreenBeingDisplayed();
		AssertRecorder(Stopped, false, false);
		Frames(0.25f);
		Assert.Contains("Cannot resume recording in state [Stopped]", Log);
		Send("PauseRecording");
		Assert.Contains("Cannot pause recording in state [Stopped]", Log);
		KamcordManager.ScoreScreenBeingDisplayed();
		Assert.Contains("Cannot stop video in state [Stopped]", Log);
		AssertRecorder(Stopped, false, false);
		Assert.Equal(1, Count(": StopRecording"));
	}

	[Fact]
	public void ViewsPauseTheGameAndShareWaitsForAStopWithButtonsHidden()
	{
		Start();
		Frames(0.5625f);
		// Sharing is refused while recording and leaves the game unpaused.
		Send("ShareVideo");
		Assert.Contains("Cannot share video in state [Recording]", Log);
		Assert.False(UInGUI.s_GamePaused);
		Send("ShowVideos");
		Assert.Contains(": ShowWatchView", Log);
		Assert.True(UInGUI.s_GamePaused);
		AssertRecorder(Paused, true, true);
		UInGUI.UnpauseGameStatic();
		Frames(0.25f);
		Send("ShowView");
		Assert.True(UInGUI.s_GamePaused);
		AssertRecorder(Paused, true, true);
		UInGUI.UnpauseGameStatic();
		// After the stop, ShareVideo opens the view a second time and deactivates every child of
		// the manager.
		KamcordManager.ScoreScreenBeingDisplayed();
		Send("ShareVideo");
		Assert.Equal(2, Count(": ShowView"));
		Assert.True(UInGUI.s_GamePaused);
		for (int i = 0; i < m_Manager.transform.childCount; i++)
			Assert.False(m_Manager.transform.GetChild(i).gameObject.activeSelf);
	}

	[Fact]
	public void CallbacksGoIdleOnShareRecordAfreshWithoutTheThemeKeepTheThumbnailAndReportTheUpload()
	{
		Texture2D l_Texture = new Texture2D();
		// While no thumbnail path is known, the callback receives null and overwrites the
		// placeholder, both before and after Start.
		KamcordManager.GetThumbnailTexture(t => l_Texture = t);
		Assert.Null(l_Texture);
		Start();
		l_Texture = new Texture2D();
		KamcordManager.GetThumbnailTexture(t => l_Texture = t);
		Assert.Null(l_Texture);

		string l_Seen = null;
		System.Action l_Handler = () => l_Seen = KamcordManager.ThumbnailPath;
		KamcordManager.OnThumbnailAvailable += l_Handler;
		string l_Path = Path.Combine(Application.persistentDataPath, "thumb.png");
		// ThumbnailPath must already be set when OnThumbnailAvailable fires.
		m_Manager.VideoThumbnailReadyAtFilePath(l_Path);
		KamcordManager.OnThumbnailAvailable -= l_Handler;
		Assert.Equal(l_Path, l_Seen);
		l_Texture = new Texture2D();
		KamcordManager.GetThumbnailTexture(t => l_Texture = t);
		// A path with no file behind it yields null; once the file exists, the texture arrives
		// within 2 frames, named after the file without its extension.
		Frames(0.0625f);
		Assert.Null(l_Texture);
		File.WriteAllText(l_Path, "png");
		KamcordManager.GetThumbnailTexture(t => l_Texture = t);
		Frames(0.0625f);
		Assert.Equal("thumb", l_Texture.name);

		Frames(0.5f);
		KamcordManager.ScoreScreenBeingDisplayed();
		Send("ShareVideo");
		// Pressing share returns to Idle, and after unpausing a fresh recording starts within 6
		// frames without playing the theme again.
		m_Manager.ShareButtonPressed();
		AssertRecorder(Idle, false, false);
		UInGUI.UnpauseGameStatic();
		Frames(0.1875f);
		Assert.Equal(Recording, m_Manager.m_CurrentState);
		Assert.True(Kamcord.isRecording);
		Assert.Equal(2, Count(": StartRecording"));
		Assert.Equal(1, Count("PlayBackgroundSound"));
		// Beginning an upload reports the video-share achievement as complete.
		m_Manager.VideoWillBeginUploading("file://video.mp4");
		Assert.Contains("Achievement [grp.social.videoshare] at [100%]", Log);
	}

	[Fact]
	public void VideoModeIsSavedForTheNextRunAndALowPerformanceDeviceReadsOff()
	{
		m_Manager = RecordingScene.Build(out m_Popup);
		// Setting CurrentVideoMode persists it, so a scene rebuilt after Host.Reset reads Full,
		// unless the device reports 512 MB of memory, which reads Off.
		KamcordManager.CurrentVideoMode = _VideoMode.Full;
		Assert.Equal(_VideoMode.Full, m_Manager.videoMode);
		Host.Reset();
		Assert.Equal(_VideoMode.Full, RecordingScene.Build(out m_Popup).videoMode);
		Host.Reset();
		Host.SetSystemMemorySize(512);
		Assert.Equal(_VideoMode.Off, RecordingScene.Build(out m_Popup).videoMode);
	}
}
