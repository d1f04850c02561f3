using UnityEngine;

public static class JALVIBEXQuality
{
	/// <summary>
	/// Devices with under 1024 MB of memory.
	/// </summary>
	public static bool IsLowPerformanceDevice()
	{
		return SystemInfo.systemMemorySize < 1024;
	}
}
