/*
 * Drives Kamcord gameplay capture as a small state machine (Idle, Recording, Paused, Stopped)
 * whose transitions also hide or show a set of record and share buttons. In TimeLapse mode, Update
 * cuts the capture into a repeating cycle of a short capture phase and a longer gap, using the
 * library's pause and resume without leaving the Recording state. Game pause events, wave popups
 * and Kamcord view callbacks feed the same Start, Pause, Resume and Stop methods. A static facade
 * (Instance, CurrentVideoMode, GameStarting, ScoreScreenBeingDisplayed, GetThumbnailTexture) lets
 * other screens drive recording without holding a reference, and the thumbnail path arrives later
 * through a library callback.
 */
using System;
using System.Collections;
using UnityEngine;

public class KamcordManager : MonoBehaviour, KamcordCallbackInterface
{
    /// <summary>
    /// Paused means the player or game paused capture; during a time-lapse gap the state stays
    /// Recording and only m_RecordingOn tells the phases apart.
    /// </summary>
    public enum RecordingState { Idle, Recording, Paused, Stopped, };
    public enum _VideoMode { Off, Full, TimeLapse, };

    /// <summary>
    /// Raised once Kamcord reports a thumbnail file, so listeners know GetThumbnailTexture can now
    /// return a texture rather than null.
    /// </summary>
    public static event Action OnThumbnailAvailable;
    private static void OnThumbnailAvailableEvent() { if (OnThumbnailAvailable != null) { OnThumbnailAvailable(); } }

    /// <summary>
    /// Counted in real seconds across both capture and gap phases, so in TimeLapse mode the 3000
    /// second limit is reached long before 3000 seconds of footage exist.
    /// </summary>
    public uint m_MaxRecordTimeSeconds                  = 3000;

    private const string SAVED_VIDEO_MODE_PLAYER_PREFS  = "SavedVideoModePPrefs";

    private static KamcordManager m_Instance            = null;
    /// <summary>
    /// Falls back to a scene search only while no Awake has run, because Awake overwrites
    /// m_Instance with whichever manager woke last.
    /// </summary>
    public static KamcordManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType(typeof(KamcordManager)) as KamcordManager;
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// Reads the live instance field when one exists, so a mode forced at runtime (as the
    /// multiplayer path in GameStarting does) is seen without being saved; the setter both persists
    /// and applies the value.
    /// </summary>
    public static _VideoMode CurrentVideoMode
    {
        get { if (m_Instance != null) { return m_Instance.videoMode; } return SavedVideoMode; }
        set { SavedVideoMode = value; if (m_Instance != null) { m_Instance.videoMode = value; } }
    }
    public static _VideoMode SavedVideoMode
    {
        get 
        {
            // The device check wins over the stored value, so on a low performance device this
            // reads Off even right after a setter has stored another mode.
            if (JALVIBEXQuality.IsLowPerformanceDevice())
            { 
                // low performance, turn video recording off
                return _VideoMode.Off; 
            }

            // With no stored key, the default is TimeLapse.
            return (_VideoMode)SecurePlayerPrefs.GetInt(SAVED_VIDEO_MODE_PLAYER_PREFS, (int)_VideoMode.TimeLapse, false); 
        }

        set { SecurePlayerPrefs.SetInt(SAVED_VIDEO_MODE_PLAYER_PREFS, (int)value); }
    }

    public RecordingState m_CurrentState = RecordingState.Idle;
 
    public GameObject m_VideosButtonParent = null;
    public GameObject m_RecordButtonParent = null;
    public GameObject m_PauseButtonParent = null;
    public GameObject m_ResumeButtonParent = null;
    public GameObject m_StopButtonParent = null;
    public GameObject m_ShareButtonParent = null;

    private UILabel m_VideosButtonLabel = null;

    /// <summary>
    /// Real seconds since the current recording started; only Update adds to it, so it stays at
    /// zero outside TimeLapse mode.
    /// </summary>
    public float m_TotalRecordTime          = 0f;
    private float m_TimeRecordedOn          = 0f;
    private float m_TimeRecordedOff         = 0f;

    /// <summary>
    /// Cycle lengths in real seconds: 0.1 s of capture then 0.5 s of gap, so 60 s of play keeps 100
    /// slices of 0.1 s, about 10 s of footage.
    /// </summary>
    private float m_RecordOnTime            = 0.1f;
    private float m_RecordOffTime           = 0.5f;
    /// <summary>
    /// True in the capture phase, false in the gap; it is only meaningful while m_CurrentState is
    /// Recording.
    /// </summary>
    private bool m_RecordingOn              = true;

    public _VideoMode videoMode             = _VideoMode.TimeLapse;

    private string m_ThumbnailPath          = null;

    /// <summary>
    /// Set only by the single player path of GameStarting and cleared by the first StartRecording
    /// that plays the theme, so the sound is added to one recording.
    /// </summary>
    private static bool startBGMusic;

    public static string ThumbnailPath { get { if (m_Instance != null) { return m_Instance.m_ThumbnailPath; } else { return null; } } }

    
    // Unity Methods.
    private void Awake()
    {
        m_Instance = this;

        // Set the state to idle initially.
        m_CurrentState = RecordingState.Idle;
        
        // Reset the total record time.
        m_TotalRecordTime = 0f;

        // Load in our saved video mode to use by default.
        videoMode = SavedVideoMode;

        // Deactivate all buttons so they can be activated later.
        m_VideosButtonParent.SetActive(false);
        m_RecordButtonParent.SetActive(false);
        m_PauseButtonParent.SetActive(false);
        m_ResumeButtonParent.SetActive(false);
        m_StopButtonParent.SetActive(false);
        m_ShareButtonParent.SetActive(false);

        // Cheat :)
        if (jalvibexBuildHelper.HasDefine("TRAILER_HACK"))
        {
            // TRAILER_HACK forces Full capture and reveals every button; UpdateButtonsForState
            // below then narrows them to the current state.
            videoMode = _VideoMode.Full;

            m_VideosButtonParent.SetActive(true);
            m_RecordButtonParent.SetActive(true);
            m_PauseButtonParent.SetActive(true);
            m_ResumeButtonParent.SetActive(true);
            m_StopButtonParent.SetActive(true);
            m_ShareButtonParent.SetActive(true);
        }

        // Set up the UI state.
        UpdateButtonsForState();

        // Register to receive the callbacks.
        Kamcord.AddListener(this);

        // Register to receive game pausing events.
        UInGUI.OnGamePaused += GamePaused;
        UInGUI.OnGameUnpaused += GameUnpaused;

        // Register to receive wave popup events (pause recording before the popup shows, resume/continue after, and make sure it looks like we continue recording from before waves in the meantime).
        if (CurrentVideoMode == _VideoMode.TimeLapse)
        {
            // The wave popup hook is only added when the mode at wake time is TimeLapse; OnDestroy
            // removes it unconditionally, which is harmless because removing an absent handler
            // does nothing.
            WaveNumberPopup.OnWavePopupShown += WavePopupShown;
        }

        m_VideosButtonLabel = m_VideosButtonParent.GetComponentInChildren<UILabel>();
    }
    private void OnDestroy()
    {
        // Stop receiving callbacks.
        Kamcord.RemoveListener(this);

        // Unregister from all the global events that occurred.
        WaveNumberPopup.OnWavePopupShown -= WavePopupShown;

        UInGUI.OnGamePaused -= GamePaused;
        UInGUI.OnGameUnpaused -= GameUnpaused;
    }

    /// <summary>
    /// Runs the time-lapse cycle; any other mode returns at once, so Full capture runs continuously
    /// until stopped.
    /// </summary>
    private void Update()
    {
        if (CurrentVideoMode != _VideoMode.TimeLapse) { return; }

        if (m_CurrentState == RecordingState.Recording)
        {
            // Add the time we've been recording for to our time tracker.
            m_TotalRecordTime += scrTimeKeeper.Instance.f_realDeltaTime;

            // See don't go over the timelimit we've set for a video, lest we break Kamcord!
            if (m_TotalRecordTime >= m_MaxRecordTimeSeconds)
            {
                // Stopping moves the state to Stopped, so this branch cannot run again until a new
                // StartRecording resets the total.
                Debug.LogWarning("You have recorded for the maximum time - stopping recording now!");
                StopRecording();
            }
            else
            {
                if (m_RecordingOn)
                {
                    // Currently recording, see if we should pause it.
                    m_TimeRecordedOn += scrTimeKeeper.Instance.f_realDeltaTime;
                    // PauseRecording(false) pauses the library capture but keeps the state
                    // Recording, which is what lets the next frames count the gap.
                    if (m_TimeRecordedOn >= m_RecordOnTime)
                    {
                        // PAUSE THE RECORDING >:D
                        PauseRecording(false);

                        // Reset time recorders.
                        m_TimeRecordedOn = 0f;
                        m_TimeRecordedOff = 0f;

                        // Turn off the recording.
                        m_RecordingOn = false;

                        // UI stuffs.
                        if (m_VideosButtonLabel != null)
                        {
                            m_VideosButtonLabel.text = "Videos.";
                        }
                    }
                }
                else
                {
                    // Currently not recording. See if we should start it up.
                    m_TimeRecordedOff += scrTimeKeeper.Instance.f_realDeltaTime;
                    // Once 0.5 s of gap has built up, capture resumes and a new 0.1 s phase starts
                    // from zero.
                    if (m_TimeRecordedOff >= m_RecordOffTime)
                    {
                        // RESUME THE RECORDING >:D
                        ResumeRecording(false);

                        // Reset time recorders.
                        m_TimeRecordedOn = 0f;
                        m_TimeRecordedOff = 0f;

                        // Turn recording back on.
                        m_RecordingOn = true;

                        // UI stuffs.
                        if (m_VideosButtonLabel != null)
                        {
                            m_VideosButtonLabel.text = "Videos!";
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Restarts the cycle at a wave popup so the popup falls in a capture phase: a capturing cycle
    /// gets a fresh full window, a gap is cut short by resuming now.
    /// </summary>
    private void WavePopupShown()
    {
        // Matches the Update guard, so no resume happens once the recording has hit its time
        // limit.
        if (m_CurrentState == RecordingState.Recording && m_TotalRecordTime < m_MaxRecordTimeSeconds)
        {
            if (m_RecordingOn)
            {
                // reset time
                m_TimeRecordedOn = 0f;
                m_TimeRecordedOff = 0f;
            }
            else
            {
                ResumeRecording(false);

                // Reset time recorders.
                m_TimeRecordedOn = 0f;
                m_TimeRecordedOff = 0f;

                // Turn recording back on.
                m_RecordingOn = true;

                // UI stuffs.
                if (m_VideosButtonLabel != null)
                {
                    m_VideosButtonLabel.text = "Videos!";
                }
            }
        }
    }

    private void UpdateButtonsForState()
    {
        // Without TRAILER_HACK the buttons stay hidden as Awake left them, and this method changes
        // nothing.
        if (jalvibexBuildHelper.HasDefine("TRAILER_HACK"))
        {
            m_VideosButtonParent.SetActive(true);
            // Record shows in Idle or Stopped, pause only while Recording, resume only while
            // Paused, stop in either active state, share only once Stopped.
            m_RecordButtonParent.SetActive(m_CurrentState == RecordingState.Idle || m_CurrentState == RecordingState.Stopped);
            m_PauseButtonParent.SetActive(m_CurrentState == RecordingState.Recording);
            m_ResumeButtonParent.SetActive(m_CurrentState == RecordingState.Paused);
            m_StopButtonParent.SetActive(m_CurrentState == RecordingState.Paused || m_CurrentState == RecordingState.Recording);
            m_ShareButtonParent.SetActive(m_CurrentState == RecordingState.Stopped);
        }
    }

    private void GamePaused()
    {
        Debug.Log("Game paused!");
        if (m_CurrentState == RecordingState.Recording)
        {
            PauseRecording();
        }
    }
    private void GameUnpaused()
    {
        Debug.Log("Game unpaused!");
        // The 0.1 s real-time delay is applied both to resuming a paused recording and to starting
        // a fresh one from Idle.
        if (m_CurrentState == RecordingState.Paused)
        {
            StartCoroutine(ResumeRecordingIn(0.1f));
        }
        // Idle is reached after ShareButtonPressed, so in TimeLapse mode unpausing after a share
        // starts a new recording.
        if (m_CurrentState == RecordingState.Idle && CurrentVideoMode == _VideoMode.TimeLapse)
        {
            StartCoroutine(StartRecordingAfter(0.1f));
        }
    }

    private IEnumerator ResumeRecordingIn(float a_Seconds)
    {
        // Waits in real time, so the delay still passes when game time is paused or scaled.
        yield return StartCoroutine(HelperFunctions.WaitForSecondsRealtime(a_Seconds));
        ResumeRecording();
    }

    // Kamcord Calls.
    private void ShowVideos()
    {
        // Pausing with the state change leaves the recording Paused while the watch view is open,
        // so a later GameUnpaused can resume it.
        if (m_CurrentState == RecordingState.Recording)
        {
            PauseRecording(true);
        }

        Kamcord.ShowWatchView();
        
        UpdateButtonsForState();
    }
    private void ShowView()
    {
        Kamcord.ShowView();
    }

    /// <summary>
    /// With a_SetState true the state moves to Paused and the pause is accepted in either
    /// time-lapse phase; with false it only pauses during a capture phase and the state stays
    /// Recording.
    /// </summary>
    private void PauseRecording(bool a_SetState = true)
    {
        if (m_CurrentState == RecordingState.Recording && (m_RecordingOn || a_SetState))
        {
            Kamcord.Pause();

            if (a_SetState)
            {
                m_CurrentState = RecordingState.Paused;
            }
        }
        else
        {
            Debug.LogWarning("Cannot pause recording in state [" + m_CurrentState + "].");
        }
        
        UpdateButtonsForState();
    }
    /// <summary>
    /// Returns silently in Off mode, which also covers low performance devices through
    /// SavedVideoMode.
    /// </summary>
    private void StartRecording()
    {
        if (CurrentVideoMode == _VideoMode.Off) { return; }

        if (m_CurrentState == RecordingState.Idle || m_CurrentState == RecordingState.Stopped)
        {
            Kamcord.StartRecording();

            // Set time recorded to 0.
            m_TotalRecordTime = 0f;
            // A new recording captures from its start, whatever phase the last one stopped in.
            m_RecordingOn = true;

            // RecordingState.
            m_CurrentState = RecordingState.Recording;

            // The theme is added here rather than in GameStarting because the flag must outlast
            // the delay before StartRecording runs.
            if (startBGMusic)
            {
                Kamcord.PlayBackgroundSound("ThemeSiegeCraftTD.wav", true);
                startBGMusic = false;
            }
        }
        else
        {
            Debug.LogWarning("Cannot start recording in state [" + m_CurrentState + "].");
        }

        UpdateButtonsForState();
    }
    /// <summary>
    /// With a_SetState false the state is left unchanged, which is how Update and WavePopupShown
    /// end a gap without touching Paused.
    /// </summary>
    private void ResumeRecording(bool a_SetState = true)
    {
        // Accepts Paused, or Recording during the gap phase. Either way capture runs again, so the
        // cycle is back in its capture phase.
        if (m_CurrentState == RecordingState.Paused || (m_CurrentState == RecordingState.Recording && !m_RecordingOn))
        {
            Kamcord.Resume();
            m_RecordingOn = true;
            if (a_SetState)
            {
                m_CurrentState = RecordingState.Recording;
            }
        }
        else
        {
            Debug.LogWarning("Cannot resume recording in state [" + m_CurrentState + "].");
        }
        
        UpdateButtonsForState();
    }

    // ShareVideo = Show View.
    private void ShareVideo()
    {
        // Sharing is only offered for a stopped recording; the Kamcord view opening then pauses
        // the game through KamcordViewDidAppear.
        if (m_CurrentState == RecordingState.Stopped)
        {
            Kamcord.ShowView();
        }
        else
        {
            Debug.LogWarning("Cannot share video in state [" + m_CurrentState + "].");
        }

        UpdateButtonsForState();
    }

    // Stop video.
    private void StopRecording()
    {
        // Stopping from Paused is allowed, so a game left paused can still be ended by the score
        // screen.
        if (m_CurrentState == RecordingState.Recording ||  m_CurrentState == RecordingState.Paused)
        {
            Kamcord.StopRecording();
            m_CurrentState = RecordingState.Stopped;
        }
        else
        {
            Debug.LogWarning("Cannot stop video in state [" + m_CurrentState + "].");
        }

        UpdateButtonsForState();
    }
    
    /// <summary>
    /// Picks single player when no async game data exists and the mode is TimeLapse, or multiplayer
    /// when data exists and the mode is not Off; single player also turns off automatic audio
    /// recording so only the theme is added.
    /// </summary>
    public static void GameStarting()
    {
        string gameTitle = string.Empty;
        if (Instance != null && CurrentVideoMode == _VideoMode.TimeLapse && (GameLevelAsyncManager.m_AsyncGameData == null))
        {
            Debug.Log("Kamcord: SP");
            Kamcord.TurnOffAutomaticAudioRecording(true);
            startBGMusic = true;
            Instance.StartCoroutine(Instance.StartRecordingAfter(0.5f));
            if (LevelSelectScreenManager.m_LevelToLoad != null)
            {
                gameTitle = "Siegecraft TD : " + LevelSelectScreenManager.m_LevelToLoad.LevelName;
            }
        }
        else if (Instance != null && CurrentVideoMode != _VideoMode.Off && GameLevelAsyncManager.m_AsyncGameData != null)
        {
            Debug.Log("Kamcord: MP");
            // The field is written directly instead of through CurrentVideoMode, so multiplayer
            // records in Full mode without replacing the saved preference.
            m_Instance.videoMode = _VideoMode.Full;
            Instance.StartCoroutine(Instance.StartRecordingAfter(0.5f));
            gameTitle = "Siegecraft TD Multiplayer : " + GameLevelAsyncManager.m_AsyncGameData.m_ZoneNameBeingPlayed;
        }

        // These defaults are set even when neither branch ran or Instance is null, in which case
        // the title stays empty.
        Kamcord.SetDefaultTitle(gameTitle);
        Kamcord.SetYouTubeVideoCategory(Kamcord.YouTubeVideoCategory.Games);
        Kamcord.SetYouTubeSettings("Siegecraft TD gameplay - get the app now from https://itunes.apple.com/us/app/siegecraft-td/id658149902?ls=1&mt=8 \n\nSee http://www.studio.example for more!", "SiegecraftTD, Tower Defense, Games, Example Games");
        Kamcord.SetFacebookAppID("YOUR_FACEBOOK_APP_ID");
        Kamcord.SetFacebookSettings(gameTitle, "Siegecraft TD gameplay", "Check out my tower defense in Siegecraft TD!\n\nGet the app now from the App Store!");
    }
    private IEnumerator StartRecordingAfter(float a_Seconds)
    {
        yield return StartCoroutine(HelperFunctions.WaitForSecondsRealtime(a_Seconds));
        StartRecording();
    }

    public static void ScoreScreenBeingDisplayed()
    {
        if (Instance != null)
        {
            Instance.StopRecording();
        }
    }

    /// <summary>
    /// A non-null callback is always answered: with null at once when no manager or thumbnail path
    /// exists, otherwise later from the coroutine.
    /// </summary>
    public static void GetThumbnailTexture(Action<Texture2D> a_Callback)
    {
        if (a_Callback != null && m_Instance != null && ThumbnailPath != null)
        {
            m_Instance.StartCoroutine(m_Instance._GetThumbnailTexture(a_Callback));
        }
        else if (a_Callback != null)
        {
            a_Callback(null);
        }
    }

    private IEnumerator _GetThumbnailTexture(Action<Texture2D> a_Callback)
    {
        // Load in the texture!
        WWW www = new WWW("file://" + m_ThumbnailPath);
        yield return www;
        // Both a load error and an exception while reading the texture end with the callback
        // receiving null, so callers only need one null check.
        if (string.IsNullOrEmpty(www.error))
        {
            Texture2D t;
            try
            {
                t = www.texture;
            }
            catch (Exception e)
            {
                Debug.LogWarning("Exception thrown trying to load thumbnail. Exception:\n" + e);
                a_Callback(null);
                yield break;
            }
            a_Callback(t);
        }
        else
        {
            Debug.LogWarning("Failed to get texture from location [file://" + m_ThumbnailPath + "].");
            a_Callback(null);
        }
    }

    // Kamcord Callbacks!
    public void KamcordViewDidAppear()
    {
        Debug.Log("KamcordManager :: KamcordViewDidAppear");
        // If in any view, pause the game.
        UInGUI.PauseGameStatic();
    }

    public void KamcordViewDidDisappear()
    {
        Debug.Log("KamcordManager :: KamcordViewDidDisappear");
    }

    public void KamcordViewWillDisappear()
    {
        Debug.Log("KamcordManager :: KamcordViewWillDisappear");
    }

    public void KamcordWatchViewDidAppear()
    {
        Debug.Log("KamcordManager :: KamcordWatchViewDidAppear");
        // If in any view, pause the game.
        UInGUI.PauseGameStatic();
    }

    public void KamcordWatchViewDidDisappear()
    {
        Debug.Log("KamcordManager :: KamcordWatchViewDidDisappear");
    }

    public void KamcordWatchViewWillDisappear()
    {
        Debug.Log("KamcordManager :: KamcordWatchViewWillDisappear");
    }

    public void MoviePlayerDidAppear()
    {
        Debug.Log("KamcordManager :: MoviePlayerDidAppear");
        // If in any view, pause the game.
        UInGUI.PauseGameStatic();
    }

    public void MoviePlayerDidDisappear()
    {
        Debug.Log("KamcordManager :: MoviePlayerDidDisappear");
    }

    public void PushNotifCallToActionButtonPressed()
    {
        Debug.Log("KamcordManager :: PushNotifCallToActionButtonPressed");
    }

    // This gets fired BEFORE WE START UPLOADING... not THAT useful but whatever.
    public void ShareButtonPressed()
    {
        // Returning to Idle lets StartRecording accept this state again and lets GameUnpaused
        // start a fresh time-lapse recording.
        Debug.Log("KamcordManager :: ShareButtonPressed");

        // We've stopped recording, we are now going to wait for share confirmation.
        m_CurrentState = RecordingState.Idle;
    }

    public void VideoFinishedUploading(bool success)
    {
        Debug.Log("KamcordManager :: VideoFinishedUploading [" + success + "].");
    }

    public void VideoThumbnailReadyAtFilePath(string filepath)
    {
        Debug.Log("KamcordManager :: VideoThumbnailReadyAtFilePath [" + filepath + "].");
        // The path is stored before the event fires so listeners that call GetThumbnailTexture
        // straight away find it.
        m_ThumbnailPath = filepath;
        OnThumbnailAvailableEvent();
    }

    public void VideoWillBeginUploading(string url)
    {
        Debug.Log("KamcordManager :: VideoWillBeginUploading [" + url + "].");

        // Update the game center achievement.
        HelperFunctions.UpdateGameCenterAchievement("grp.social.videoshare", 100.0f);
    }

}
