// Stand-in for the Unity engine (headless, nothing drawn): vectors, colours and maths.
using System;

namespace UnityEngine
{
	/// <summary>A 2D vector.</summary>
	public struct Vector2
	{
		public float x, y;
		/// <summary>Makes a vector.</summary>
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public override string ToString() { return "(" + x + ", " + y + ")"; }
	}

	/// <summary>A 3D vector.</summary>
	public struct Vector3
	{
		public float x, y, z;
		/// <summary>Makes a vector.</summary>
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		/// <summary>Makes a vector with z = 0.</summary>
		public Vector3(float x, float y) : this(x, y, 0) { }
		/// <summary>(0, 0, 0).</summary>
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		/// <summary>(1, 1, 1).</summary>
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1e-10f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		/// <summary>
		/// Equals reuses the approximate == test, so components a hair apart still count as equal;
		/// Unity's Vector3.Equals compares x, y and z exactly.
		/// </summary>
		public override bool Equals(object o) { return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
		/// <summary>Squared length.</summary>
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		/// <summary>Linear blend, t clamped to 0..1.</summary>
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
		public override string ToString() { return "(" + x.ToString("0.0") + ", " + y.ToString("0.0") + ", " + z.ToString("0.0") + ")"; }
	}

	/// <summary>A rotation, kept as its Euler angles (nothing is drawn).</summary>
	public struct Quaternion
	{
		public float x, y, z, w;
		/// <summary>No rotation.</summary>
		public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
		/// <summary>A rotation from Euler angles in degrees.</summary>
		public static Quaternion Euler(float x, float y, float z)
		{
			float cx = Mathf.Cos(x * Mathf.Deg2Rad / 2), sx = (float)Math.Sin(x * Mathf.Deg2Rad / 2);
			float cy = Mathf.Cos(y * Mathf.Deg2Rad / 2), sy = (float)Math.Sin(y * Mathf.Deg2Rad / 2);
			float cz = Mathf.Cos(z * Mathf.Deg2Rad / 2), sz = (float)Math.Sin(z * Mathf.Deg2Rad / 2);
			return new Quaternion {
				w = cy * cx * cz + sy * sx * sz, x = cy * sx * cz + sy * cx * sz,
				y = sy * cx * cz - cy * sx * sz, z = cy * cx * sz - sy * sx * cz };
		}
	}

	/// <summary>An RGBA colour.</summary>
	public struct Color
	{
		public float r, g, b, a;
		/// <summary>Makes a colour.</summary>
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		/// <summary>Makes an opaque colour.</summary>
		public Color(float r, float g, float b) : this(r, g, b, 1) { }
		public override string ToString() { return "RGBA(" + r.ToString("0.000") + ", " + g.ToString("0.000") + ", " + b.ToString("0.000") + ", " + a.ToString("0.000") + ")"; }
	}

	/// <summary>A screen rectangle.</summary>
	public struct Rect
	{
		public float x, y, width, height;
		/// <summary>Makes a rectangle.</summary>
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	/// <summary>Float maths.</summary>
	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static int Min(int a, int b) { return a < b ? a : b; }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Tan(float f) { return (float)Math.Tan(f); }
		public static float Atan(float f) { return (float)Math.Atan(f); }
		public static float Clamp01(float v) { return v < 0 ? 0 : v > 1 ? 1 : v; }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }

		/// <summary>2D gradient noise in 0..1.</summary>
		public static float PerlinNoise(float x, float y)
		{
			// This noise comes from hashed gradients at the integer corners, blended with a
			// quintic fade and then scaled and shifted around 0.5, so the values differ from what
			// Unity's PerlinNoise gives for the same point.
			int xi = FloorToInt(x), yi = FloorToInt(y);
			float xf = x - xi, yf = y - yi, u = Fade(xf), v = Fade(yf);
			float n0 = Grad(xi, yi, xf, yf) + (Grad(xi + 1, yi, xf - 1, yf) - Grad(xi, yi, xf, yf)) * u;
			float n1 = Grad(xi, yi + 1, xf, yf - 1) + (Grad(xi + 1, yi + 1, xf - 1, yf - 1) - Grad(xi, yi + 1, xf, yf - 1)) * u;
			return Clamp01((n0 + (n1 - n0) * v) * 0.7071f + 0.5f);
		}

		static float Fade(float t) { return t * t * t * (t * (t * 6 - 15) + 10); }

		static float Grad(int ix, int iy, float dx, float dy)
		{
			uint h = (uint)(ix * 374761393 + iy * 668265263);
			h = (h ^ (h >> 13)) * 1274126177;
			float angle = (h & 0xffff) / 65536f * 2 * PI;
			return Cos(angle) * dx + (float)Math.Sin(angle) * dy;
		}
	}

	/// <summary>Random numbers.</summary>
	public static class Random
	{
		static System.Random s_Random = new System.Random();
		/// <summary>Reseeds the generator.</summary>
		public static int seed { set { s_Random = new System.Random(value); } }
		/// <summary>A float in min..max, max included.</summary>
		public static float Range(float min, float max) { return min + (float)(s_Random.NextDouble() * (max - min)); }
		/// <summary>An int in min..max, max excluded.</summary>
		public static int Range(int min, int max) { return max <= min ? min : s_Random.Next(min, max); }
	}
}
