// Stand-in for the Unity engine (UnityEngine): the value types, enums and attributes that the scripts use.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Math.Clamp(t, 0f, 1f);
			return a + (b - a) * t;
		}

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 d = target - current;
			float m = d.magnitude;
			return m <= maxDistanceDelta || m == 0 ? target : current + d * (maxDistanceDelta / m);
		}

		public static Vector3 ClampMagnitude(Vector3 v, float maxLength)
		{
			float m = v.magnitude;
			return m > maxLength ? v * (maxLength / m) : v;
		}

		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Quaternion
	{
		/// <summary>
		/// Returns a value with no components; Unity's identity is (0, 0, 0, 1).
		/// </summary>
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
		public static Color white { get { return new Color(1, 1, 1, 1); } }

		public override string ToString() { return string.Format("RGBA({0:F1}, {1:F1}, {2:F1}, {3:F1})", r, g, b, a); }
	}

	public struct Rect
	{
		/// <summary>
		/// The arguments are dropped here; Unity's Rect stores position and size.
		/// </summary>
		public Rect(float x, float y, float width, float height) { }
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public enum TouchPhase { Began }

	public enum ForceMode { Force, Impulse, VelocityChange }

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type) { }
	}
}
