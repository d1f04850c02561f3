using UnityEngine;

public static class TimingLogger
{
	/// <summary>
	/// Logs when the named clock started, in real time since startup.
	/// </summary>
	public static void StartClock(string a_ClockName)
	{
		Debug.Log("TimingLogger: clock [" + a_ClockName + "] started at [" + Time.realtimeSinceStartup + "] s.");
	}
}
