using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a cleared engine, with PlayerPrefs in a new temporary folder, the game's
/// static state as at a start, and the game's log captured in Log.
/// </summary>
public abstract class EngineTest : IDisposable
{
	private readonly TextWriter m_Console = Console.Out;
	private readonly StringWriter m_Log = new StringWriter();

	protected EngineTest()
	{
		Host.SetPersistentDataPath(Directory.CreateTempSubdirectory("engine-test-").FullName);
		Host.Reset();
		UInGUI.s_GamePaused = false;
		CameraControl.s_ControlActive = true;
		GameControl.m_ResourceGainMultiplier = 1;
		ItemSelectScreenManager.Items = null;
		GameLevelAsyncManager.m_AsyncGameData = null;
		LevelSelectScreenManager.m_LevelToLoad = new LevelData { m_SceneToLoad = "scLevel01", m_LevelID = 1, m_LevelName = "Green Fields" };
		typeof(KamcordManager).GetField("startBGMusic", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		Console.SetOut(m_Log);
	}

	protected string Log
	{
		get { return m_Log.ToString(); }
	}

	public void Dispose()
	{
		Console.SetOut(m_Console);
		Directory.Delete(Application.persistentDataPath, true);
	}
}
