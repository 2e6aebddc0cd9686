// Stand-in for the Unity engine's maths (UnityEngine): vectors, rotations in degrees, Mathf, Random
// and Color. System.Numerics does the arithmetic.
using System;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3 ();
		internal N.Vector3 Num => new N.Vector3 (x, y, z);
		internal static Vector3 From (N.Vector3 v) => new Vector3 (v.X, v.Y, v.Z);
		public static Vector3 operator + (Vector3 a, Vector3 b) => From (a.Num + b.Num);
		public static Vector3 operator - (Vector3 a, Vector3 b) => From (a.Num - b.Num);
		public static Vector3 operator * (Vector3 a, float d) => From (a.Num * d);
		public static float Distance (Vector3 a, Vector3 b) => N.Vector3.Distance (a.Num, b.Num);

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			float d = Distance (current, target);
			return d <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / d);
		}
	}

	// Euler angles turn about z, then x, then y; +z is forward, a positive x angle tips it down.
	public struct Quaternion
	{
		const float Deg = MathF.PI / 180f;
		N.Quaternion q;

		public static Quaternion identity => new Quaternion { q = N.Quaternion.Identity };
		public static Quaternion Euler (float x, float y, float z) => new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll (y * Deg, x * Deg, z * Deg) };
		public static Quaternion Euler (Vector3 euler) => Euler (euler.x, euler.y, euler.z);
		public static Quaternion LookRotation (Vector3 forward) =>
			Euler (MathF.Atan2 (-forward.y, MathF.Sqrt (forward.x * forward.x + forward.z * forward.z)) / Deg, MathF.Atan2 (forward.x, forward.z) / Deg, 0f);
		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) => new Quaternion { q = N.Quaternion.Slerp (a.q, b.q, Mathf.Clamp (t, 0f, 1f)) };
		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion { q = a.q * b.q };
		public static Vector3 operator * (Quaternion r, Vector3 v) => Vector3.From (N.Vector3.Transform (v.Num, r.q));
		public static bool operator == (Quaternion a, Quaternion b) => MathF.Abs (N.Quaternion.Dot (a.q, b.q)) > 0.99999f;
		public static bool operator != (Quaternion a, Quaternion b) => !(a == b);
		public override bool Equals (object o) => o is Quaternion r && this == r;
		/// <summary>
		/// Every rotation hashes to 0 in this stub, unlike Unity, which hashes the four components.
		/// </summary>
		public override int GetHashCode () => 0;
	}

	public static class Mathf
	{
		public static float Floor (float f) => MathF.Floor (f);
		public static float Clamp (float value, float min, float max) => Math.Clamp (value, min, max);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();
		public static int Range (int min, int max) => random.Next (min, max);
	}

	public struct Color
	{
		public float r, g, b, a;
		public static Color black => new Color { a = 1f };
	}
}
