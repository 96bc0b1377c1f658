// A plain stand-in for Unity's engine API: the vectors, rotations, rectangles and maths that the
// scripts use. Unity's space: y up, z forward, a positive turn about y takes +z toward +x.
using System;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		internal Vector3(N.Vector3 v) : this(v.X, v.Y, v.Z) { }

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 up => new Vector3(0, 1, 0);
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

		public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
		public static Vector3 operator -(Vector3 a) => a * -1;
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Quaternion
	{
		N.Quaternion q;

		Quaternion(N.Quaternion q) { this.q = q; }

		public static Quaternion identity => new Quaternion(N.Quaternion.Identity);

		// Unity turns about z, then x, then y.
		public static Quaternion Euler(float x, float y, float z) =>
			new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * Deg2Rad, x * Deg2Rad, z * Deg2Rad));

		public static Quaternion AngleAxis(float angle, Vector3 axis) => axis.magnitude == 0 ? identity
			: new Quaternion(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(new N.Vector3(axis.x, axis.y, axis.z)), angle * Deg2Rad));

		// Turns +z onto forward with no roll against the world's up.
		public static Quaternion LookRotation(Vector3 forward) =>
			Euler(-MathF.Atan2(forward.y, MathF.Sqrt(forward.x * forward.x + forward.z * forward.z)) / Deg2Rad, MathF.Atan2(forward.x, forward.z) / Deg2Rad, 0);

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Slerp(a.q, b.q, Math.Clamp(t, 0, 1)));

		// Each angle in degrees, read back in 0 to 360.
		public Vector3 eulerAngles
		{
			get
			{
				Vector3 forward = this * new Vector3(0, 0, 1), right = this * new Vector3(1, 0, 0), up = this * Vector3.up;
				return new Vector3(Degrees(MathF.Asin(Math.Clamp(-forward.y, -1, 1))), Degrees(MathF.Atan2(forward.x, forward.z)), Degrees(MathF.Atan2(right.y, up.y)));
			}
		}

		const float Deg2Rad = MathF.PI / 180;

		static float Degrees(float radians) => (radians / Deg2Rad % 360 + 360) % 360;

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);
		public static Vector3 operator *(Quaternion r, Vector3 v) => new Vector3(N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), r.q));
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public Vector2 center => new Vector2(x + width / 2, y + height / 2);
		public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;

		public override string ToString() => $"({x:0.##}, {y:0.##}, {width:0.##}, {height:0.##})";
	}

	public struct Bounds
	{
		public Vector3 center, size;

		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }

		// Two boxes overlap where they overlap on every axis.
		public bool Intersects(Bounds b) => Math.Abs(center.x - b.center.x) * 2 < size.x + b.size.x
			&& Math.Abs(center.y - b.center.y) * 2 < size.y + b.size.y && Math.Abs(center.z - b.center.z) * 2 < size.z + b.size.z;
	}

	public static class Mathf
	{
		public static float Sin(float f) => MathF.Sin(f);

		// The critically damped spring toward target, stepped exactly over Time.deltaTime; it
		// reaches the target in about smoothTime.
		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
		{
			float omega = 2 / smoothTime, t = Time.deltaTime, offset = current - target, k = currentVelocity + omega * offset, decay = MathF.Exp(-omega * t);
			currentVelocity = (currentVelocity - omega * k * t) * decay;
			return target + (offset + k * t) * decay;
		}
	}
}
