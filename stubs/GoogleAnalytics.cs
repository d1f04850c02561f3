// Stand-in for the Google Analytics plug-in: each hit is logged, nothing is sent.
using UnityEngine;

public class Google : MonoBehaviour
{
	public bool ignoreBootSignal = true;

	/// <summary>
	/// The instance in the scene, or null.
	/// </summary>
	public static Google analytics
	{
		get { return FindObjectOfType(typeof(Google)) as Google; }
	}

	public void logPageView(string a_Page)
	{
		Debug.Log("Analytics: page view [" + a_Page + "].");
	}

	public void logEvent(string a_Path, string a_Category, string a_Action, string a_Label, long a_Value)
	{
		Debug.Log("Analytics: event [" + a_Path + " | " + a_Category + " | " + a_Action + " | " + a_Label + " | " + a_Value + "].");
	}
}
