// Stand-in for the game engine (UnityEngine): time, input, screen, log, levels, PlayerPrefs kept in a
// file, resources read from a Resources folder beside the program, textures, audio and the social
// service (no signed-in player). Scenes are not written: loading a level records and logs its name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;

		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }

		internal static void Advance(float a_Seconds)
		{
			unscaledDeltaTime = a_Seconds;
			deltaTime = a_Seconds * timeScale;
			time += deltaTime;
			realtimeSinceStartup += a_Seconds;
		}

		internal static void Clear()
		{
			timeScale = 1f;
			deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = 0f;
		}
	}

	public static class Input
	{
		internal static bool[] s_Held = new bool[3];
		private static bool[] s_HeldLastFrame = new bool[3];
		private static bool[] s_Released = new bool[3];
		internal static bool s_AnyKeyHeld;

		public static Vector3 mousePosition { get; internal set; }

		public static bool anyKey
		{
			get { return s_AnyKeyHeld || Array.IndexOf(s_Held, true) >= 0; }
		}

		public static bool GetMouseButton(int a_Button)
		{
			return s_Held[a_Button];
		}

		/// <summary>
		/// True on the one frame after the button is let go, while it is not held again.
		/// </summary>
		public static bool GetMouseButtonUp(int a_Button)
		{
			return s_Released[a_Button] && !s_Held[a_Button];
		}

		internal static void BeginFrame()
		{
			for (int i = 0; i < s_Held.Length; i++)
			{
				s_Released[i] = s_HeldLastFrame[i] && !s_Held[i];
				s_HeldLastFrame[i] = s_Held[i];
			}
		}

		internal static void Clear()
		{
			s_Held = new bool[3];
			s_HeldLastFrame = new bool[3];
			s_Released = new bool[3];
			s_AnyKeyHeld = false;
			mousePosition = Vector3.zero;
		}
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1080;
		public static int height { get; internal set; } = 1920;
	}

	public static class SystemInfo
	{
		public static int systemMemorySize { get; internal set; } = 2048;
	}

	public static class Debug
	{
		public static void Log(object a_Message, Object a_Context = null)
		{
			Console.WriteLine(a_Message);
		}

		public static void LogWarning(object a_Message, Object a_Context = null)
		{
			Console.WriteLine("Warning: " + a_Message);
		}

		public static void LogError(object a_Message, Object a_Context = null)
		{
			Console.WriteLine("Error: " + a_Message);
		}
	}

	public static class Application
	{
		public static bool isPlaying
		{
			get { return true; }
		}

		public static string loadedLevelName { get; internal set; } = string.Empty;

		public static string persistentDataPath { get; internal set; } = Path.Combine(AppContext.BaseDirectory, "PersistentData");

		public static void LoadLevel(string a_Level)
		{
			loadedLevelName = a_Level;
			Debug.Log("Loading level [" + a_Level + "].");
		}

		public static void LoadLevelAsync(string a_Level)
		{
			loadedLevelName = a_Level;
			Debug.Log("Loading level [" + a_Level + "] asynchronously.");
		}
	}

	/// <summary>
	/// Kept in PlayerPrefs.json under Application.persistentDataPath, written on every change.
	/// </summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, string> s_Values;

		private static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
		}

		private static Dictionary<string, string> Values
		{
			get
			{
				if (s_Values == null)
					s_Values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
				return s_Values;
			}
		}

		public static bool HasKey(string a_Key)
		{
			return Values.ContainsKey(a_Key);
		}

		public static int GetInt(string a_Key, int a_Default = 0)
		{
			string l_Value;
			int l_Int;
			if (Values.TryGetValue(a_Key, out l_Value) && int.TryParse(l_Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out l_Int))
				return l_Int;
			return a_Default;
		}

		public static void SetInt(string a_Key, int a_Value)
		{
			SetString(a_Key, a_Value.ToString(CultureInfo.InvariantCulture));
		}

		public static string GetString(string a_Key, string a_Default = "")
		{
			string l_Value;
			return Values.TryGetValue(a_Key, out l_Value) ? l_Value : a_Default;
		}

		public static void SetString(string a_Key, string a_Value)
		{
			Values[a_Key] = a_Value;
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(s_Values));
		}

		internal static void Reload()
		{
			s_Values = null;
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	/// <summary>
	/// Loads a plain text file, Resources/PATH.txt beside the program, as a TextAsset; null when
	/// there is none.
	/// </summary>
	public static class Resources
	{
		public static Object Load(string a_Path)
		{
			string l_File = Path.Combine(AppContext.BaseDirectory, "Resources", a_Path + ".txt");
			if (!File.Exists(l_File))
				return null;
			TextAsset l_Asset = new TextAsset();
			l_Asset.name = Path.GetFileName(a_Path);
			l_Asset.text = File.ReadAllText(l_File);
			return l_Asset;
		}
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	/// <summary>
	/// Reads a file:// path: error when the file is missing, else a texture named after the file.
	/// It is done by the next frame.
	/// </summary>
	public class WWW
	{
		private readonly string m_Path;

		public WWW(string a_Url)
		{
			m_Path = a_Url.StartsWith("file://") ? a_Url.Substring("file://".Length) : a_Url;
			if (!File.Exists(m_Path))
				error = "Couldn't open file " + m_Path;
		}

		public string error { get; private set; }

		public Texture2D texture
		{
			get
			{
				Texture2D l_Texture = new Texture2D();
				l_Texture.name = Path.GetFileNameWithoutExtension(m_Path);
				return l_Texture;
			}
		}
	}

	public static class Social
	{
		/// <summary>
		/// There is no signed-in player here, so every report answers false.
		/// </summary>
		public static void ReportProgress(string a_AchievementID, double a_Progress, Action<bool> a_Callback)
		{
			a_Callback(false);
		}
	}
}
