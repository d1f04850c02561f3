using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Level loading. A load through the blank scene frees the last level before the next one loads.
/// </summary>
public static class JALVIBEXApplication
{
	private const string BLANK_LEVEL = "scBlank";
	
	public static void LoadLevel(string a_Level)
	{
		Application.LoadLevel(a_Level);
	}
	
	public static void LoadLevelAsync(string a_Level)
	{
		Application.LoadLevelAsync(a_Level);
	}
	
	public static void LoadLevelThroughBlank(string a_Level)
	{
		Application.LoadLevel(BLANK_LEVEL);
		Application.LoadLevel(a_Level);
	}
	
	/// <summary>
	/// After a_Seconds of real time, calls a_AboutToLoad, then loads through the blank scene.
	/// </summary>
	public static void LoadLevelThroughBlankDelayed(string a_Level, float a_Seconds, Action a_AboutToLoad)
	{
		scrTimeKeeper.Instance.StartCoroutine(LoadLevelThroughBlankAfter(a_Level, a_Seconds, a_AboutToLoad));
	}
	
	private static IEnumerator LoadLevelThroughBlankAfter(string a_Level, float a_Seconds, Action a_AboutToLoad)
	{
		yield return scrTimeKeeper.Instance.StartCoroutine(HelperFunctions.WaitForSecondsRealtime(a_Seconds));
		if (a_AboutToLoad != null)
			a_AboutToLoad();
		LoadLevelThroughBlank(a_Level);
	}
}
