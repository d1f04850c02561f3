using System.Collections;
using UnityEngine;

public static class HelperFunctions
{
	/// <summary>
	/// Ends once that much real time has passed, paused or not.
	/// </summary>
	public static IEnumerator WaitForSecondsRealtime(float a_Seconds)
	{
		float l_EndTime = Time.realtimeSinceStartup + a_Seconds;
		while (Time.realtimeSinceStartup < l_EndTime)
		{
			yield return null;
		}
	}
	
	public static void UpdateGameCenterAchievement(string a_AchievementID, float a_Percent)
	{
		Social.ReportProgress(a_AchievementID, a_Percent, l_Success => Debug.Log("Achievement [" + a_AchievementID + "] at [" + a_Percent + "%] reported: [" + l_Success + "]."));
	}
}
