using UnityEngine;

/// <summary>
/// The loading screen of the scene, hidden under m_ScreenRoot until a load starts.
/// </summary>
public class LoadingScreen : MonoBehaviour
{
	public GameObject m_ScreenRoot;
	
	/// <summary>
	/// Shows the scene's loading screen, if there is one.
	/// </summary>
	public static void ShowGenericLoadingScreen()
	{
		LoadingScreen l_LoadingScreen = FindObjectOfType(typeof(LoadingScreen)) as LoadingScreen;
		if (l_LoadingScreen != null)
		{
			Debug.Log("Showing the loading screen.");
			l_LoadingScreen.m_ScreenRoot.SetActive(true);
		}
	}
}
