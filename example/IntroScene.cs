using System;
using UnityEngine;

/// <summary>
/// The intro scene: its controller loads the menus as it wakes, then removes itself.
/// </summary>
public static class IntroScene
{
	public static IntroVideoController Build()
	{
		return new GameObject("IntroVideoController").AddComponent<IntroVideoController>();
	}

	/// <summary>
	/// The intro on this device, then on one with less than 1024 MB of memory.
	/// </summary>
	public static void Play()
	{
		IntroVideoController l_Controller = Build();
		Host.RunFrame(1f / 30f);
		Console.WriteLine("Intro controller " + (l_Controller ? "still there" : "removed") + ".");
		Console.WriteLine("-- On a device with 512 MB:");
		Host.Reset();
		Host.SetSystemMemorySize(512);
		Build();
		Host.RunFrame(1f / 30f);
	}
}
