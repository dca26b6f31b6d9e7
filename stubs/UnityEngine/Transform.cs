// Stand-in for the Unity engine: Transform, Vector3 and Quaternion, with the engine's rotation
// order (z, then x, then y) and its left-handed angles, through System.Numerics.
using System;
using System.Globalization;
using N = System.Numerics;

namespace UnityEngine
{
	public class Transform : Component
	{
		/// <summary>
		/// This is a plain field, so moving a parent leaves its children where they are, while in
		/// Unity children move with their parent.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Transform parent;

		public Vector3 right => rotation * new Vector3 (1, 0, 0);

		public Vector3 eulerAngles {
			get => rotation.eulerAngles;
			set => rotation = Quaternion.Euler (value.x, value.y, value.z);
		}

		public void RotateAround (Vector3 point, Vector3 axis, float angle)
		{
			var turn = Quaternion.AngleAxis (angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}

		public void LookAt (Vector3 worldPosition)
		{
			N.Vector3 f = N.Vector3.Normalize (worldPosition - position);
			rotation = Quaternion.Euler (MathF.Asin (-f.Y) * Quaternion.Deg, MathF.Atan2 (f.X, f.Z) * Quaternion.Deg, 0);
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up => new Vector3 (0, 1, 0);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a) => new Vector3 (-a.x, -a.y, -a.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float k) => new Vector3 (a.x * k, a.y * k, a.z * k);
		public static implicit operator N.Vector3 (Vector3 v) => new N.Vector3 (v.x, v.y, v.z);
		public static implicit operator Vector3 (N.Vector3 v) => new Vector3 (v.X, v.Y, v.Z);
		public override string ToString () => string.Format (CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
	}

	public struct Quaternion
	{
		internal const float Deg = 180 / MathF.PI;
		N.Quaternion q;
		Quaternion (N.Quaternion q) { this.q = q; }

		public static Quaternion identity => new Quaternion (N.Quaternion.Identity);
		public static Quaternion Euler (float x, float y, float z) => new Quaternion (N.Quaternion.CreateFromYawPitchRoll (y / Deg, x / Deg, z / Deg));
		public static Quaternion AngleAxis (float angle, Vector3 axis) => new Quaternion (N.Quaternion.CreateFromAxisAngle (N.Vector3.Normalize (axis), angle / Deg));
		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion (a.q * b.q);
		public static Vector3 operator * (Quaternion a, Vector3 v) => N.Vector3.Transform (v, a.q);

		public Vector3 eulerAngles {
			get {
				Vector3 f = this * new Vector3 (0, 0, 1), u = this * Vector3.up, r = this * new Vector3 (1, 0, 0);
				return new Vector3 (Angle (MathF.Asin (Math.Clamp (-f.y, -1, 1))), Angle (MathF.Atan2 (f.x, f.z)), Angle (MathF.Atan2 (r.y, u.y)));
			}
		}

		static float Angle (float radians) => (radians * Deg % 360 + 360) % 360;
		public override string ToString () => eulerAngles.ToString ();
	}
}
