// Stand-in for the Unity engine: vectors, rotations, colours, rectangles and Mathf, computed for real.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 zero { get { return new Vector2(0, 0); } }

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

		/// <summary>Equal when closer than 1e-5, as in Unity.</summary>
		public static bool operator ==(Vector3 a, Vector3 b) { return SqrMagnitude(a - b) < 1e-10f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

		public static float SqrMagnitude(Vector3 v) { return v.x * v.x + v.y * v.y + v.z * v.z; }

		public static float Distance(Vector3 a, Vector3 b) { return (float)Math.Sqrt(SqrMagnitude(a - b)); }

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			float distance = Distance(current, target);
			if (distance <= maxDistanceDelta || distance == 0)
			{
				return target;
			}
			float k = maxDistanceDelta / distance;
			return new Vector3(current.x + (target.x - current.x) * k, current.y + (target.y - current.y) * k, current.z + (target.z - current.z) * k);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		static float Dot(Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }

		public static bool operator ==(Quaternion a, Quaternion b) { return Dot(a, b) > 0.999999f; }
		public static bool operator !=(Quaternion a, Quaternion b) { return !(a == b); }

		/// <summary>Rotation by z, then x, then y degrees.</summary>
		public static Quaternion Euler(float x, float y, float z)
		{
			double d = Math.PI / 360;
			float cx = (float)Math.Cos(x * d), sx = (float)Math.Sin(x * d);
			float cy = (float)Math.Cos(y * d), sy = (float)Math.Sin(y * d);
			float cz = (float)Math.Cos(z * d), sz = (float)Math.Sin(z * d);
			return new Quaternion(sx * cy * cz + cx * sy * sz, cx * sy * cz - sx * cy * sz, cx * cy * sz - sx * sy * cz, cx * cy * cz + sx * sy * sz);
		}

		/// <summary>The angle in degrees between two rotations.</summary>
		public static float Angle(Quaternion a, Quaternion b)
		{
			return a == b ? 0 : (float)(Math.Acos(Math.Min(Math.Abs(Dot(a, b)), 1)) * 360 / Math.PI);
		}

		public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
		{
			float angle = Angle(from, to);
			// When the two rotations are equal and maxDegreesDelta is negative, an angle of 0
			// fails this test and t becomes a division by zero, so no usable rotation comes back,
			// unlike Unity, which returns to whenever the angle is 0.
			if (angle <= maxDegreesDelta)
			{
				return to;
			}
			// spherical interpolation along the shorter arc
			float dot = Dot(from, to), sign = dot < 0 ? -1 : 1;
			double theta = Math.Acos(Math.Min(Math.Abs(dot), 1)), t = maxDegreesDelta / angle;
			float ka = (float)(Math.Sin((1 - t) * theta) / Math.Sin(theta)), kb = sign * (float)(Math.Sin(t * theta) / Math.Sin(theta));
			return new Quaternion(ka * from.x + kb * to.x, ka * from.y + kb * to.y, ka * from.z + kb * to.z, ka * from.w + kb * to.w);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color clear { get { return new Color(0, 0, 0, 0); } }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color green { get { return new Color(0, 1, 0, 1); } }
		public static Color yellow { get { return new Color(1, 0.92156863f, 0.015686275f, 1); } }
		public static Color magenta { get { return new Color(1, 0, 1, 1); } }

		public static Color Lerp(Color a, Color b, float t)
		{
			t = Mathf.Clamp(t, 0, 1);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		public override string ToString()
		{
			return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public Vector2 size
		{
			get { return new Vector2(width, height); }
			set { width = value.x; height = value.y; }
		}

		public Vector2 center { get { return new Vector2(x + width / 2, y + height / 2); } }

		public bool Contains(Vector2 point) { return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height; }
	}

	/// <summary>A transform matrix, kept as its translation, rotation and scale.</summary>
	public struct Matrix4x4
	{
		/// <summary>
		/// Unlike Unity's Matrix4x4, which holds sixteen elements and can transform points, this
		/// one keeps only what TRS is given and has no way to apply it.
		/// </summary>
		public Vector3 translation, scale;
		public Quaternion rotation;

		public static Matrix4x4 TRS(Vector3 translation, Quaternion rotation, Vector3 scale)
		{
			return new Matrix4x4 { translation = translation, rotation = rotation, scale = scale };
		}
	}

	public static class Mathf
	{
		public static int Max(int a, int b) { return Math.Max(a, b); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }
		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp(t, 0, 1); }
		public static float Round(float f) { return (float)Math.Round(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }

		public static float MoveTowards(float current, float target, float maxDelta)
		{
			return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
		}
	}
}
