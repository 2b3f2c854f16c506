// Stand-in for the Unity engine's vector and rotation types, not Unity's code: the math is handed on
// to System.Numerics.
using System;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 right { get { return new Vector3 (1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }

		public Vector3 normalized {
			get { return this == new Vector3 () ? this : N.Vector3.Normalize (this); }
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			return N.Vector3.Lerp (a, b, Math.Clamp (t, 0f, 1f));
		}

		public static Vector3 Scale (Vector3 a, Vector3 b)
		{
			return (N.Vector3)a * (N.Vector3)b;
		}

		public static implicit operator N.Vector3 (Vector3 v) { return new N.Vector3 (v.x, v.y, v.z); }
		public static implicit operator Vector3 (N.Vector3 v) { return new Vector3 (v.X, v.Y, v.Z); }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return (N.Vector3)a + (N.Vector3)b; }
		public static Vector3 operator * (Vector3 a, float d) { return (N.Vector3)a * d; }
		public static Vector3 operator * (float d, Vector3 a) { return (N.Vector3)a * d; }
		public static bool operator == (Vector3 a, Vector3 b) { return (N.Vector3)a == (N.Vector3)b; }
		public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }

		public override string ToString ()
		{
			return string.Format ("({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public static Quaternion identity { get { return N.Quaternion.Identity; } }

		// Unity's order: about z, then x, then y.
		public static Quaternion Euler (float x, float y, float z)
		{
			const float rad = MathF.PI / 180f;
			return N.Quaternion.CreateFromYawPitchRoll (y * rad, x * rad, z * rad);
		}

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t)
		{
			return N.Quaternion.Slerp (a, b, Math.Clamp (t, 0f, 1f));
		}

		public static implicit operator N.Quaternion (Quaternion q) { return new N.Quaternion (q.x, q.y, q.z, q.w); }
		public static implicit operator Quaternion (N.Quaternion q) { return new Quaternion { x = q.X, y = q.Y, z = q.Z, w = q.W }; }
		public static Quaternion operator * (Quaternion a, Quaternion b) { return (N.Quaternion)a * (N.Quaternion)b; }
		public static Vector3 operator * (Quaternion q, Vector3 v) { return N.Vector3.Transform (v, q); }
	}
}
