// Stand-in for the game engine (UnityEngine): its objects, scene tree and behaviours, just enough for
// the game's scripts to run in a console. Nothing is rendered. Host.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private string m_Name;
		internal bool m_Destroyed;

		public virtual string name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}

		/// <summary>
		/// Takes effect at the end of the frame.
		/// </summary>
		public static void Destroy(Object a_Object)
		{
			// Only a GameObject can be passed here: a component fails the cast, whereas Unity's
			// Destroy removes just that component.
			Host.QueueDestroy((GameObject)a_Object);
		}

		public static Object Instantiate(Object a_Original)
		{
			// Only a GameObject can be copied here; Unity also takes a component, clones its
			// object and returns the copied component.
			return ((GameObject)a_Original).Clone();
		}

		public static Object FindObjectOfType(Type a_Type)
		{
			foreach (GameObject l_Object in Host.s_Objects)
			{
				if (!l_Object.activeInHierarchy)
					continue;
				foreach (Component l_Component in l_Object.m_Components)
				{
					if (a_Type.IsInstanceOfType(l_Component))
						return l_Component;
				}
			}
			return null;
		}

		private static bool IsNull(Object a_Object)
		{
			return a_Object is null || a_Object.m_Destroyed;
		}

		public static implicit operator bool(Object a_Object)
		{
			return !IsNull(a_Object);
		}

		public static bool operator ==(Object a_Left, Object a_Right)
		{
			if (IsNull(a_Left) || IsNull(a_Right))
				return IsNull(a_Left) && IsNull(a_Right);
			return ReferenceEquals(a_Left, a_Right);
		}

		public static bool operator !=(Object a_Left, Object a_Right)
		{
			return !(a_Left == a_Right);
		}

		public override bool Equals(object a_Other)
		{
			return ReferenceEquals(this, a_Other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		private bool m_ActiveSelf = true;

		public GameObject(string a_Name)
		{
			name = a_Name;
			transform = new Transform();
			transform.m_GameObject = this;
			m_Components.Add(transform);
			Host.s_Objects.Add(this);
		}

		public Transform transform { get; private set; }

		public bool activeSelf
		{
			get { return m_ActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get { return m_ActiveSelf && (transform.m_Parent is null || transform.m_Parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool a_Active)
		{
			// No OnEnable or OnDisable is called, unlike Unity; only Awake runs, for components
			// newly active in the hierarchy.
			m_ActiveSelf = a_Active;
			AwakeTree();
		}

		public void SetActiveRecursively(bool a_Active)
		{
			SetActiveTree(a_Active);
			AwakeTree();
		}

		private void SetActiveTree(bool a_Active)
		{
			m_ActiveSelf = a_Active;
			foreach (Transform l_Child in transform.m_Children)
				l_Child.gameObject.SetActiveTree(a_Active);
		}

		/// <summary>
		/// Awakes each component of the subtree that is active in the hierarchy and not yet awake.
		/// </summary>
		internal void AwakeTree()
		{
			if (m_Destroyed || !activeInHierarchy)
				return;
			foreach (Component l_Component in m_Components.ToArray())
				l_Component.AwakeOnce();
			foreach (Transform l_Child in transform.m_Children.ToArray())
				l_Child.gameObject.AwakeTree();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T l_Component = new T();
			Attach(l_Component);
			return l_Component;
		}

		private void Attach(Component a_Component)
		{
			a_Component.m_GameObject = this;
			m_Components.Add(a_Component);
			if (activeInHierarchy)
				a_Component.AwakeOnce();
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component l_Component in m_Components)
			{
				if (l_Component is T)
					return (T)l_Component;
			}
			return null;
		}

		/// <summary>
		/// Only objects active in the hierarchy are searched, this one included.
		/// </summary>
		public T GetComponentInChildren<T>() where T : Component
		{
			if (!activeInHierarchy)
				return null;
			T l_Found = GetComponent<T>();
			foreach (Transform l_Child in transform.m_Children)
			{
				if (l_Found != null)
					break;
				l_Found = l_Child.gameObject.GetComponentInChildren<T>();
			}
			return l_Found;
		}

		/// <summary>
		/// Calls the named method, private or public, on every component that has one whose
		/// parameters all have defaults.
		/// </summary>
		public void SendMessage(string a_MethodName)
		{
			// A name that no component has is skipped silently, whereas Unity's default
			// SendMessage logs an error when nothing receives it.
			foreach (Component l_Component in m_Components.ToArray())
				Host.Invoke(l_Component, a_MethodName);
		}

		/// <summary>
		/// Copies the tree: new components with the public fields copied, references into the tree
		/// pointing at the copy's own parts. The copy is active, so it wakes at once.
		/// </summary>
		internal GameObject Clone()
		{
			Dictionary<Object, Object> l_Map = new Dictionary<Object, Object>();
			GameObject l_Copy = CloneTree(null, l_Map);
			foreach (KeyValuePair<Object, Object> l_Pair in l_Map)
			{
				if (l_Pair.Key is Transform || !(l_Pair.Key is Component))
					continue;
				// Only public fields are copied; Unity also copies private fields marked
				// SerializeField and skips fields that are not serialized.
				foreach (FieldInfo l_Field in l_Pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
					l_Field.SetValue(l_Pair.Value, Remap(l_Field.GetValue(l_Pair.Key), l_Map));
			}
			l_Copy.name = name + "(Clone)";
			// The copy is always active, whereas Unity's clone keeps the original's active state.
			l_Copy.SetActive(true);
			return l_Copy;
		}

		private GameObject CloneTree(Transform a_Parent, Dictionary<Object, Object> a_Map)
		{
			GameObject l_Copy = new GameObject(name);
			l_Copy.m_ActiveSelf = a_Parent is null ? false : m_ActiveSelf;
			l_Copy.transform.parent = a_Parent;
			l_Copy.transform.localPosition = transform.localPosition;
			l_Copy.transform.localScale = transform.localScale;
			a_Map[this] = l_Copy;
			a_Map[transform] = l_Copy.transform;
			foreach (Component l_Component in m_Components)
			{
				if (l_Component is Transform)
					continue;
				Component l_New = (Component)Activator.CreateInstance(l_Component.GetType());
				l_Copy.Attach(l_New);
				a_Map[l_Component] = l_New;
			}
			foreach (Transform l_Child in transform.m_Children)
				l_Child.gameObject.CloneTree(l_Copy.transform, a_Map);
			return l_Copy;
		}

		private static object Remap(object a_Value, Dictionary<Object, Object> a_Map)
		{
			Object l_Mapped;
			if (a_Value is Object && a_Map.TryGetValue((Object)a_Value, out l_Mapped))
				return l_Mapped;
			Array l_Array = a_Value as Array;
			if (l_Array != null && typeof(Object).IsAssignableFrom(l_Array.GetType().GetElementType()))
			{
				Array l_Copy = (Array)l_Array.Clone();
				for (int i = 0; i < l_Copy.Length; i++)
					l_Copy.SetValue(Remap(l_Copy.GetValue(i), a_Map), i);
				return l_Copy;
			}
			return a_Value;
		}
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;
		internal bool m_Awoken;

		public GameObject gameObject
		{
			get { return m_GameObject; }
		}

		public Transform transform
		{
			get { return m_GameObject.transform; }
		}

		public override string name
		{
			get { return m_GameObject.name; }
			set { m_GameObject.name = value; }
		}

		public Collider collider
		{
			get { return GetComponent<Collider>(); }
		}

		public T GetComponent<T>() where T : Component
		{
			return m_GameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return m_GameObject.GetComponentInChildren<T>();
		}

		internal void AwakeOnce()
		{
			if (m_Awoken)
				return;
			m_Awoken = true;
			Host.Invoke(this, "Awake");
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field: changing it calls no OnEnable or OnDisable, unlike Unity's property.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Started;

		/// <summary>
		/// Runs the routine up to its first yield at once; the frames move it on after that.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator a_Routine)
		{
			return Host.StartCoroutine(this, a_Routine);
		}
	}

	/// <summary>
	/// No rotation: the world position is the parent's position plus the local one.
	/// </summary>
	public class Transform : Component
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Vector3 position
		{
			// The parent's scale does not affect the world position here, unlike Unity.
			get { return m_Parent is null ? localPosition : m_Parent.position + localPosition; }
			set { localPosition = m_Parent is null ? value : value - m_Parent.position; }
		}

		public int childCount
		{
			get { return m_Children.Count; }
		}

		public Transform GetChild(int a_Index)
		{
			return m_Children[a_Index];
		}

		/// <summary>
		/// Setting the parent keeps the world position.
		/// </summary>
		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				Vector3 l_WorldPosition = position;
				if (!(m_Parent is null))
					m_Parent.m_Children.Remove(this);
				m_Parent = value;
				if (!(value is null))
					value.m_Children.Add(this);
				position = l_WorldPosition;
			}
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal object m_Wait;
		internal float m_WaitUntil;
		internal int m_FrameStarted;
		internal bool m_Done;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float m_Seconds;

		public WaitForSeconds(float a_Seconds)
		{
			m_Seconds = a_Seconds;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is ignored: unlike Unity, adding the component does not also add the required
		/// one.
		/// </summary>
		public RequireComponent(Type a_Type)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}
}
