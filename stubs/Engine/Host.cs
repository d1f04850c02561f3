// Stand-in for the game engine (UnityEngine): the host's side of it. The engine's frame loop
// (Start, Update, coroutines, end-of-frame destruction), and the calls that example/ and tests/ use in
// place of a device: run a frame, clear the scene, set the pointer, buttons, keys, screen and memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> s_Objects = new List<GameObject>();
		private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		private static readonly List<GameObject> s_ToDestroy = new List<GameObject>();
		private static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
		private static int s_Frame;

		/// <summary>
		/// One frame of the given length: Start, then Update on every enabled behaviour of every
		/// active object, then the coroutines move on, then destroyed objects go.
		/// </summary>
		public static void RunFrame(float a_Seconds)
		{
			s_Frame++;
			Time.Advance(a_Seconds);
			Input.BeginFrame();

			List<MonoBehaviour> l_Behaviours = new List<MonoBehaviour>();
			foreach (GameObject l_Object in s_Objects.ToArray())
			{
				if (!l_Object.activeInHierarchy)
					continue;
				foreach (Component l_Component in l_Object.m_Components.ToArray())
				{
					MonoBehaviour l_Behaviour = l_Component as MonoBehaviour;
					if (l_Behaviour != null && l_Behaviour.enabled && l_Behaviour.m_Awoken)
						l_Behaviours.Add(l_Behaviour);
				}
			}
			foreach (MonoBehaviour l_Behaviour in l_Behaviours)
			{
				if (!l_Behaviour.m_Started && IsRunning(l_Behaviour))
				{
					l_Behaviour.m_Started = true;
					Invoke(l_Behaviour, "Start");
				}
			}
			foreach (MonoBehaviour l_Behaviour in l_Behaviours)
			{
				if (IsRunning(l_Behaviour))
					Invoke(l_Behaviour, "Update");
			}

			foreach (Coroutine l_Coroutine in s_Coroutines.ToArray())
			{
				if (l_Coroutine.m_FrameStarted != s_Frame && !l_Coroutine.m_Done && IsReady(l_Coroutine))
					Step(l_Coroutine);
			}
			s_Coroutines.RemoveAll(c => c.m_Done);

			DestroyQueued();
		}

		/// <summary>
		/// Clears the scene (OnDestroy runs), the coroutines, the clock, the input, the device and the
		/// video recorder; PlayerPrefs are read again from the persistent data path.
		/// </summary>
		public static void Reset()
		{
			s_ToDestroy.AddRange(s_Objects);
			DestroyQueued();
			s_Coroutines.Clear();
			s_Frame = 0;
			Time.Clear();
			Input.Clear();
			Screen.width = 1080;
			Screen.height = 1920;
			SystemInfo.systemMemorySize = 2048;
			Application.loadedLevelName = string.Empty;
			PlayerPrefs.Reload();
			Kamcord.Clear();
		}

		public static void SetPersistentDataPath(string a_Path)
		{
			Application.persistentDataPath = a_Path;
			PlayerPrefs.Reload();
		}

		public static void SetPointer(float a_X, float a_Y)
		{
			Input.mousePosition = new Vector3(a_X, a_Y, 0);
		}

		public static void SetMouseButton(int a_Button, bool a_Held)
		{
			Input.s_Held[a_Button] = a_Held;
		}

		public static void SetAnyKey(bool a_Held)
		{
			Input.s_AnyKeyHeld = a_Held;
		}

		public static void SetScreenSize(int a_Width, int a_Height)
		{
			Screen.width = a_Width;
			Screen.height = a_Height;
		}

		public static void SetSystemMemorySize(int a_Megabytes)
		{
			SystemInfo.systemMemorySize = a_Megabytes;
		}

		private static bool IsRunning(MonoBehaviour a_Behaviour)
		{
			return !a_Behaviour.m_Destroyed && a_Behaviour.enabled && a_Behaviour.gameObject.activeInHierarchy;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour a_Owner, IEnumerator a_Routine)
		{
			Coroutine l_Coroutine = new Coroutine();
			l_Coroutine.m_Owner = a_Owner;
			l_Coroutine.m_Routine = a_Routine;
			l_Coroutine.m_FrameStarted = s_Frame;
			s_Coroutines.Add(l_Coroutine);
			Step(l_Coroutine);
			return l_Coroutine;
		}

		private static bool IsReady(Coroutine a_Coroutine)
		{
			if (a_Coroutine.m_Owner.m_Destroyed)
			{
				a_Coroutine.m_Done = true;
				return false;
			}
			if (a_Coroutine.m_Wait is WaitForSeconds)
				return Time.time >= a_Coroutine.m_WaitUntil;
			if (a_Coroutine.m_Wait is Coroutine)
				return ((Coroutine)a_Coroutine.m_Wait).m_Done;
			return true;
		}

		private static void Step(Coroutine a_Coroutine)
		{
			if (!a_Coroutine.m_Routine.MoveNext())
			{
				a_Coroutine.m_Done = true;
				return;
			}
			a_Coroutine.m_Wait = a_Coroutine.m_Routine.Current;
			WaitForSeconds l_Wait = a_Coroutine.m_Wait as WaitForSeconds;
			if (l_Wait != null)
				a_Coroutine.m_WaitUntil = Time.time + l_Wait.m_Seconds;
		}

		internal static void QueueDestroy(GameObject a_Object)
		{
			s_ToDestroy.Add(a_Object);
		}

		private static void DestroyQueued()
		{
			while (s_ToDestroy.Count > 0)
			{
				GameObject l_Object = s_ToDestroy[0];
				s_ToDestroy.RemoveAt(0);
				if (l_Object.m_Destroyed)
					continue;
				foreach (Transform l_Child in l_Object.transform.m_Children)
					s_ToDestroy.Add(l_Child.gameObject);
				foreach (Component l_Component in l_Object.m_Components.ToArray())
				{
					if (l_Component.m_Awoken)
						Invoke(l_Component, "OnDestroy");
					l_Component.m_Destroyed = true;
				}
				l_Object.m_Destroyed = true;
				s_Objects.Remove(l_Object);
				if (!(l_Object.transform.m_Parent is null))
					l_Object.transform.m_Parent.m_Children.Remove(l_Object.transform);
			}
		}

		/// <summary>
		/// Calls the named method, private or public and in any base class, when the component has
		/// one whose parameters all have defaults; they get their defaults.
		/// </summary>
		internal static void Invoke(Component a_Component, string a_MethodName)
		{
			Type l_Type = a_Component.GetType();
			string l_Key = l_Type.FullName + "." + a_MethodName;
			MethodInfo l_Method;
			if (!s_Methods.TryGetValue(l_Key, out l_Method))
			{
				for (Type l_Search = l_Type; l_Search != null && l_Method == null; l_Search = l_Search.BaseType)
				{
					foreach (MethodInfo l_Candidate in l_Search.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (l_Candidate.Name == a_MethodName && Array.TrueForAll(l_Candidate.GetParameters(), p => p.HasDefaultValue))
						{
							l_Method = l_Candidate;
							break;
						}
					}
				}
				s_Methods[l_Key] = l_Method;
			}
			if (l_Method == null)
				return;
			object[] l_Arguments = Array.ConvertAll(l_Method.GetParameters(), p => p.DefaultValue);
			l_Method.Invoke(a_Component, BindingFlags.DoNotWrapExceptions, null, l_Arguments, null);
		}
	}
}
