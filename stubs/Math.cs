// Stand-in for Unity's math types (Vector2, Vector3, Quaternion, Mathf, Random, Color, Rect, LayerMask):
// only the members the scripts and the start call, computed for real in Unity's left-handed frame.
using System;

namespace UnityEngine {

public struct Vector3 {
	public float x, y, z;
	public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 zero => new Vector3(0, 0, 0);
	public static Vector3 one => new Vector3(1, 1, 1);
	public static Vector3 forward => new Vector3(0, 0, 1);
	public static Vector3 up => new Vector3(0, 1, 0);
	public static Vector3 right => new Vector3(1, 0, 0);
	public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
	/// <summary>
	/// Unity's cutoff for returning zero is 1e-5, so magnitudes between 1e-6 and 1e-5 normalize
	/// here but give zero in Unity.
	/// </summary>
	public Vector3 normalized { get { float m = magnitude; return m > 1e-6f ? this / m : zero; } }
	public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator - (Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
	public static Vector3 operator * (Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	public static Vector3 operator * (float d, Vector3 a) => a * d;
	public static Vector3 operator / (Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
	public static Vector3 Cross (Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	public static Vector3 Scale (Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
	public static float Distance (Vector3 a, Vector3 b) => (a - b).magnitude;
	public static Vector3 Lerp (Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
	public override string ToString () => string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z);
}

public struct Vector2 {
	public float x, y;
	public Vector2 (float x, float y) { this.x = x; this.y = y; }
	public static Vector2 zero => new Vector2(0, 0);
	public static Vector2 right => new Vector2(1, 0);
	public static Vector2 up => new Vector2(0, 1);
	public float magnitude => MathF.Sqrt(x * x + y * y);
	public static Vector2 operator + (Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
	public static Vector2 operator - (Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
	public static Vector2 operator * (Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
	public static implicit operator Vector3 (Vector2 v) => new Vector3(v.x, v.y, 0);
	public static implicit operator Vector2 (Vector3 v) => new Vector2(v.x, v.y);
}

public struct Quaternion {
	public float x, y, z, w;
	public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	public static Quaternion identity => new Quaternion(0, 0, 0, 1);

	public static Quaternion AngleAxis (float angle, Vector3 axis) {
		axis = axis.normalized;
		float h = angle * Mathf.Deg2Rad * 0.5f, s = MathF.Sin(h);
		return new Quaternion(axis.x * s, axis.y * s, axis.z * s, MathF.Cos(h));
	}

	// Unity applies z, then x, then y.
	public static Quaternion Euler (float ex, float ey, float ez) =>
		AngleAxis(ey, Vector3.up) * AngleAxis(ex, Vector3.right) * AngleAxis(ez, Vector3.forward);
	public static Quaternion Euler (Vector3 e) => Euler(e.x, e.y, e.z);

	public static Quaternion Inverse (Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

	public Quaternion Normalized () {
		float m = MathF.Sqrt(x * x + y * y + z * z + w * w);
		return m < 1e-9f ? identity : new Quaternion(x / m, y / m, z / m, w / m);
	}

	public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion(
		a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
		a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
		a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
		a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

	public static Vector3 operator * (Quaternion q, Vector3 v) {
		Vector3 u = new Vector3(q.x, q.y, q.z);
		Vector3 t = Vector3.Cross(u, v) * 2;
		return v + t * q.w + Vector3.Cross(u, t);
	}

	public static Quaternion LookRotation (Vector3 forward, Vector3 up) {
		Vector3 f = forward.normalized;
		// A zero direction gives identity quietly here; Unity gives identity too but also logs
		// that the viewing vector is zero.
		if (f.magnitude < 1e-6f) return identity;
		Vector3 r = Vector3.Cross(up, f).normalized;
		if (r.magnitude < 1e-6f) r = Vector3.right;
		Vector3 u = Vector3.Cross(f, r);
		float m00 = r.x, m11 = u.y, m22 = f.z, tr = m00 + m11 + m22;
		Quaternion q;
		if (tr > 0) {
			float s = MathF.Sqrt(tr + 1) * 2;
			q = new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
		} else if (m00 > m11 && m00 > m22) {
			float s = MathF.Sqrt(1 + m00 - m11 - m22) * 2;
			q = new Quaternion(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
		} else if (m11 > m22) {
			float s = MathF.Sqrt(1 + m11 - m00 - m22) * 2;
			q = new Quaternion((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
		} else {
			float s = MathF.Sqrt(1 + m22 - m00 - m11) * 2;
			q = new Quaternion((f.x + r.z) / s, (f.y + u.z) / s, s / 4, (r.y - u.x) / s);
		}
		return q.Normalized();
	}

	public static Quaternion Slerp (Quaternion a, Quaternion b, float t) {
		t = Mathf.Clamp01(t);
		float d = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
		if (d < 0) { b = new Quaternion(-b.x, -b.y, -b.z, -b.w); d = -d; }
		if (d > 0.9995f) return new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t).Normalized();
		float th = MathF.Acos(d), s = MathF.Sin(th), wa = MathF.Sin((1 - t) * th) / s, wb = MathF.Sin(t * th) / s;
		return new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
	}
}

public static class Mathf {
	public const float Deg2Rad = MathF.PI / 180f;
	public static float Sin (float f) => MathF.Sin(f);
	public static float Abs (float f) => MathF.Abs(f);
	public static float Sign (float f) => f >= 0 ? 1 : -1;
	public static int FloorToInt (float f) => (int)MathF.Floor(f);
	public static int RoundToInt (float f) => (int)MathF.Round(f);
	public static float Clamp01 (float f) => f < 0 ? 0 : f > 1 ? 1 : f;
}

public static class Random {
	static System.Random rng = new System.Random();
	/// <summary>
	/// Seeding hands the seed to System.Random, so a given seed yields a different sequence from
	/// the one Unity's own generator gives for it.
	/// </summary>
	public static void InitState (int seed) { rng = new System.Random(seed); }
	// The int form leaves out its top; the float form takes any value between.
	public static int Range (int min, int max) => max <= min ? min : rng.Next(min, max);
	/// <summary>
	/// NextDouble stays below one, so max itself never comes back here, while Unity's float Range
	/// can return max.
	/// </summary>
	public static float Range (float min, float max) => min + (float)rng.NextDouble() * (max - min);
}

public struct Color {
	public float r, g, b, a;
	public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public Color (float r, float g, float b) : this(r, g, b, 1) {}
	public static Color red => new Color(1, 0, 0, 1);
	public static Color white => new Color(1, 1, 1, 1);
	/// <summary>
	/// Compares each channel exactly here; Unity's Color equality goes through Vector4, which
	/// treats nearly equal values as equal.
	/// </summary>
	public static bool operator == (Color p, Color q) => p.r == q.r && p.g == q.g && p.b == q.b && p.a == q.a;
	public static bool operator != (Color p, Color q) => !(p == q);
	public override bool Equals (object o) => o is Color c && c == this;
	public override int GetHashCode () => HashCode.Combine(r, g, b, a);
}

public struct Rect {
	public float x, y, width, height;
	public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
}

public struct LayerMask {
	public int value;
	public static implicit operator int (LayerMask m) => m.value;
	public static implicit operator LayerMask (int v) => new LayerMask { value = v };
}
}
