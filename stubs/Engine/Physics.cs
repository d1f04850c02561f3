// Stand-in for the game engine (UnityEngine): vectors, box colliders, ray and sphere queries, and a
// camera that looks straight down on the ground, orthographic, so a screen point maps to a ray.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float a_X, float a_Y, float a_Z)
		{
			x = a_X;
			y = a_Y;
			z = a_Z;
		}

		public static Vector3 zero
		{
			get { return new Vector3(0, 0, 0); }
		}

		public static Vector3 one
		{
			get { return new Vector3(1, 1, 1); }
		}

		internal float this[int a_Axis]
		{
			get { return a_Axis == 0 ? x : (a_Axis == 1 ? y : z); }
		}

		public static Vector3 operator +(Vector3 a_Left, Vector3 a_Right)
		{
			return new Vector3(a_Left.x + a_Right.x, a_Left.y + a_Right.y, a_Left.z + a_Right.z);
		}

		public static Vector3 operator -(Vector3 a_Left, Vector3 a_Right)
		{
			return new Vector3(a_Left.x - a_Right.x, a_Left.y - a_Right.y, a_Left.z - a_Right.z);
		}

		public static Vector3 operator *(Vector3 a_Vector, float a_Factor)
		{
			return new Vector3(a_Vector.x * a_Factor, a_Vector.y * a_Factor, a_Vector.z * a_Factor);
		}

		public override string ToString()
		{
			return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ", " + z.ToString("F1") + ")";
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 a_Origin, Vector3 a_Direction)
		{
			origin = a_Origin;
			direction = a_Direction;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public static class Mathf
	{
		public static float Clamp01(float a_Value)
		{
			return Math.Clamp(a_Value, 0f, 1f);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	/// <summary>
	/// An axis-aligned box of the given size, centred at its transform's position.
	/// </summary>
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		internal float Min(int a_Axis)
		{
			return transform.position[a_Axis] - size[a_Axis] / 2f;
		}

		internal float Max(int a_Axis)
		{
			return transform.position[a_Axis] + size[a_Axis] / 2f;
		}

		/// <summary>
		/// The distance along the ray to where it enters the box, or -1 when it misses.
		/// </summary>
		internal float RayDistance(Ray a_Ray)
		{
			float l_Near = 0f;
			float l_Far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float l_Origin = a_Ray.origin[i];
				float l_Direction = a_Ray.direction[i];
				if (l_Direction == 0f)
				{
					if (l_Origin < Min(i) || l_Origin > Max(i))
						return -1f;
					continue;
				}
				float l_First = (Min(i) - l_Origin) / l_Direction;
				float l_Second = (Max(i) - l_Origin) / l_Direction;
				l_Near = Math.Max(l_Near, Math.Min(l_First, l_Second));
				l_Far = Math.Min(l_Far, Math.Max(l_First, l_Second));
			}
			return l_Near <= l_Far ? l_Near : -1f;
		}

		internal bool TouchesSphere(Vector3 a_Centre, float a_Radius)
		{
			float l_SquaredDistance = 0f;
			for (int i = 0; i < 3; i++)
			{
				float l_Gap = a_Centre[i] - Math.Clamp(a_Centre[i], Min(i), Max(i));
				l_SquaredDistance += l_Gap * l_Gap;
			}
			return l_SquaredDistance <= a_Radius * a_Radius;
		}
	}

	public static class Physics
	{
		/// <summary>
		/// The nearest enabled collider on an active object that the ray meets within the distance.
		/// </summary>
		public static bool Raycast(Ray a_Ray, out RaycastHit a_Hit, float a_MaxDistance)
		{
			a_Hit = new RaycastHit();
			float l_Nearest = float.PositiveInfinity;
			foreach (BoxCollider l_Collider in LiveColliders())
			{
				float l_Distance = l_Collider.RayDistance(a_Ray);
				if (l_Distance >= 0f && l_Distance <= a_MaxDistance && l_Distance < l_Nearest)
				{
					l_Nearest = l_Distance;
					a_Hit.point = a_Ray.origin + a_Ray.direction * l_Distance;
				}
			}
			return l_Nearest != float.PositiveInfinity;
		}

		public static Collider[] OverlapSphere(Vector3 a_Centre, float a_Radius)
		{
			return LiveColliders().FindAll(c => c.TouchesSphere(a_Centre, a_Radius)).ToArray();
		}

		private static List<BoxCollider> LiveColliders()
		{
			List<BoxCollider> l_Colliders = new List<BoxCollider>();
			foreach (GameObject l_Object in Host.s_Objects)
			{
				BoxCollider l_Collider = l_Object.GetComponent<BoxCollider>();
				if (l_Collider != null && l_Collider.enabled && l_Object.activeInHierarchy)
					l_Colliders.Add(l_Collider);
			}
			return l_Colliders;
		}
	}

	/// <summary>
	/// Looks straight down (along -y) from its position; the screen's centre is under the camera and
	/// the screen's height spans twice orthographicSize on the ground.
	/// </summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera main
		{
			get { return FindObjectOfType(typeof(Camera)) as Camera; }
		}

		public Ray ScreenPointToRay(Vector3 a_ScreenPoint)
		{
			float l_UnitsPerPixel = 2f * orthographicSize / Screen.height;
			Vector3 l_Position = transform.position;
			Vector3 l_Origin = new Vector3(l_Position.x + (a_ScreenPoint.x - Screen.width / 2f) * l_UnitsPerPixel, l_Position.y, l_Position.z + (a_ScreenPoint.y - Screen.height / 2f) * l_UnitsPerPixel);
			return new Ray(l_Origin, new Vector3(0, -1, 0));
		}
	}
}
