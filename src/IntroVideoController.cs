/*
 * Sequences the start-up videos and the loading of the main menu. Awake loads scPreMainMenu and
 * scMainMenu, going through a blank scene on low-performance devices, then destroys this object.
 * The video chain runs nVidia or Crescent Moon, then Blowfish, then the optional intro. Each
 * finished event starts the next step after a short wait, and m_VideoState tells Update which step
 * a key press skips.
 */
using UnityEngine;
using System.Collections;

public class IntroVideoController : MonoBehaviour 
{
	public string rootTag;
	public string firstMainLevel;
	
	public enum CurrentVideo
	{
		Starting,
		nVidia,
		CrescentMoon,
		WaitingForBlowfish,
		Blowfish,
		WaitingForIntro,
		Intro,
		Finished
	}
	
	/// <summary>
	/// Set once the main menu load is requested, so the load is requested only once.
	/// </summary>
	private bool loading;
	
	public MobileMovieTexture m_CrescentVideo;
	public MobileMovieTexture m_BlowfishVideo;
	public MobileMovieTexture m_nVidiaVideo;
	public MobileMovieTexture m_IntroVideo;
	
	public GameObject m_VideoParent;
	public GameObject m_VideoGameObject;
	
	public AudioSource m_VideoAudioSource;
	
	public AudioClip m_CrescentAudio;
	public AudioClip m_BlowfishAudio;
	public AudioClip m_nVidiaAudio;
	public AudioClip m_IntroAudio;
	
	public bool m_UsesStreaming;
	
	public CurrentVideo m_VideoState;
		
	// Use this for initialization
	void Awake () 
	{
        JALVIBEXApplication.LoadLevel("scPreMainMenu");
				
		if(JALVIBEXQuality.IsLowPerformanceDevice())
		{
			JALVIBEXApplication.LoadLevelThroughBlank("scMainMenu");
		}
		else
		{
	        JALVIBEXApplication.LoadLevel("scMainMenu");
		}		
		
		GameObject.Destroy(gameObject);
	}
	
	void PlayVideosAndroid()
	{
		m_VideoParent.SetActiveRecursively(true);
		
		PlaynVidiaVideo();
	}
	
	void PlaynVidiaVideo()
	{
		m_VideoGameObject.SetActiveRecursively(true);
		
		m_VideoState = CurrentVideo.nVidia;
		
		// When this video finishes, the chain moves on to Blowfish.
		m_nVidiaVideo.onFinished += PlayBlowfishVideoAction;
		m_nVidiaVideo.Play();
	
		// Turn on the audio
		if (m_nVidiaAudio != null)
		{
			m_VideoAudioSource.clip = m_nVidiaAudio;
			m_VideoAudioSource.Play();
		}
	}
	
	void PlayCrescentMoonVideo()
	{
		m_VideoGameObject.SetActiveRecursively(true);
		
		m_VideoState = CurrentVideo.CrescentMoon;
		
		m_CrescentVideo.onFinished += PlayBlowfishVideoAction;
		m_CrescentVideo.Play();

		// Turn on the audio
		if (m_CrescentAudio != null)
		{
			m_VideoAudioSource.clip = m_CrescentAudio;
			m_VideoAudioSource.Play();
		}
	}
	
	void PlayBlowfishVideoAction(MobileMovieTexture sender)
	{
		StartCoroutine(PlayBlowfishVideoDelayed(0.1f));
	}
	
	IEnumerator PlayBlowfishVideoDelayed(float delay)
	{
		// Starts loading scPreMainMenu, asynchronously on low-performance devices, while the video
		// object is hidden for the delay.
		PlayThemeMusicOnStart.m_DontPlay = true;
		TimingLogger.StartClock("Loading PreMain Menu");
		if(JALVIBEXQuality.IsLowPerformanceDevice())
		{
			JALVIBEXApplication.LoadLevelAsync("scPreMainMenu");
		}
		else
		{
			JALVIBEXApplication.LoadLevel("scPreMainMenu");
		}
		// Update ignores keys in the waiting states, so a press during the gap skips nothing.
		m_VideoState = CurrentVideo.WaitingForBlowfish;
		
		m_VideoGameObject.SetActiveRecursively(false);
		yield return new WaitForSeconds(delay);
		
		PlayBlowfishVideo();
	}
	
	void PlayBlowfishVideo()
	{
		m_VideoGameObject.SetActiveRecursively(true);
		
		m_VideoState = CurrentVideo.Blowfish;
		
		m_BlowfishVideo.onFinished += PlayIntroVideoAction;
		m_BlowfishVideo.Play();
		scrAudioSequencer.Instance.PlayThemeMusic();
		
		// Turn on the audio
		if (m_BlowfishAudio != null)
		{
			m_VideoAudioSource.clip = m_BlowfishAudio;
			m_VideoAudioSource.Play();
		}
	}
	
	void PlayIntroVideoAction(MobileMovieTexture sender)
	{
		StartCoroutine(PlayIntroVideoDelayed(0.1f));
	}
	
	IEnumerator PlayIntroVideoDelayed(float delay)
	{
		// Without an intro video, the chain ends here after the delay.
		if (m_IntroVideo == null)
		{
			m_VideoState = CurrentVideo.WaitingForIntro;
			m_VideoGameObject.SetActive(false);
			yield return new WaitForSeconds(delay);
			
			AllVideosFinished();
		}
		else
		{
			m_VideoState = CurrentVideo.WaitingForIntro;
			
			m_VideoGameObject.SetActiveRecursively(false);
			yield return new WaitForSeconds(delay);
			
			PlayIntroVideo();
		}
	}
	
	void PlayIntroVideo()
	{
		m_VideoGameObject.SetActiveRecursively(true);
		
		m_VideoState = CurrentVideo.Intro;
		
		m_IntroVideo.onFinished += AllVideosFinishedAction;
		m_IntroVideo.Play();
		
		// Turn on the audio
		if (m_IntroAudio != null)
		{
			m_VideoAudioSource.clip = m_IntroAudio;
			m_VideoAudioSource.Play();
		}
	}
	
	void AllVideosFinishedAction(MobileMovieTexture sender)
	{
		AllVideosFinished();
	}
	
	void AllVideosFinished()
	{		
		m_VideoState = CurrentVideo.Finished;
		Google.analytics.ignoreBootSignal = false;

		// AllVideosFinished can run twice, e.g. a key skip during the intro followed by the
		// intro's own finished event. This flag keeps the level load to one request.
		if(!loading)
		{
			loading = true;
			TimingLogger.StartClock("Loading Main Menu");
			if(JALVIBEXQuality.IsLowPerformanceDevice())
			{
				JALVIBEXApplication.LoadLevelThroughBlank("scMainMenu");
			}
			else
			{
        		JALVIBEXApplication.LoadLevel("scMainMenu");
			}
		}
		// Hides the videos and destroys this object 0.1 s later.
		StartCoroutine(_AllVideosFinished(0.1f));
	}
	
	IEnumerator _AllVideosFinished(float delay)
	{

		yield return new WaitForSeconds(delay);
		
		m_VideoParent.SetActiveRecursively(false);
		
		GameObject.Destroy(gameObject);
	}
	
	void StopAllVideos()
	{
		m_VideoAudioSource.Stop();
		m_VideoGameObject.SetActiveRecursively(false);
		
		// Each video is null-checked, so an empty video slot is skipped.
		if (m_nVidiaVideo != null)
			m_nVidiaVideo.Stop();
		if (m_BlowfishVideo != null)
			m_BlowfishVideo.Stop();
		if (m_CrescentVideo != null)
			m_CrescentVideo.Stop();
		if (m_IntroVideo != null)
			m_IntroVideo.Stop();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Any key skips the current step: nVidia or Crescent Moon jump to Blowfish, Blowfish jumps
		// to the intro, and the intro jumps to the end. Starting, Finished and the waiting states
		// do nothing.
		if (m_VideoState != CurrentVideo.Starting &&
			m_VideoState != CurrentVideo.Finished &&
			Input.anyKey)
		{
			if (m_VideoState == CurrentVideo.nVidia || m_VideoState == CurrentVideo.CrescentMoon)
			{
				StopAllVideos();
				StartCoroutine(PlayBlowfishVideoDelayed(0.1f));
			}
			else if (m_VideoState == CurrentVideo.Blowfish)
			{
				StopAllVideos();
				StartCoroutine(PlayIntroVideoDelayed(0.1f));
			}
			else if (m_VideoState == CurrentVideo.Intro)
			{
				// The intro is not stopped here, but the state becomes Finished, so further keys
				// are ignored.
				AllVideosFinished();
			}
		}
	}
}
