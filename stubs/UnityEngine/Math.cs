// Stand-in for the engine's math types: Mathf, Vector2, Vector3, Quaternion, Color, Color32, Rect,
// Bounds, AnimationCurve and Random (with a settable seed). They compute for real.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		public const float Infinity = float.PositiveInfinity;

		public static float Abs(float f) { return Math.Abs(f); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static int Min(int a, int b) { return a < b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static int Max(int a, int b) { return a > b ? a : b; }
		public static int RoundToInt(float f) { return (int)Math.Round(f, MidpointRounding.ToEven); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static float Sign(float f) { return f >= 0f ? 1f : -1f; }
		public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
		public static int Clamp(int v, int min, int max) { return v < min ? min : v > max ? max : v; }
		public static float Clamp01(float v) { return Clamp(v, 0f, 1f); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
		public static float Repeat(float t, float length) { return Clamp(t - Floor(t / length) * length, 0f, length); }
		public static float PingPong(float t, float length) { t = Repeat(t, length * 2f); return length - Abs(t - length); }

		public static float SmoothDamp(float current, float target, ref float velocity, float smoothTime)
		{
			return SmoothDamp(current, target, ref velocity, smoothTime, Infinity, Time.deltaTime);
		}

		public static float SmoothDamp(float current, float target, ref float velocity, float smoothTime, float maxSpeed, float deltaTime)
		{
			smoothTime = Max(0.0001f, smoothTime);
			float omega = 2f / smoothTime;
			float x = omega * deltaTime;
			float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
			float change = current - target;
			float originalTo = target;
			float maxChange = maxSpeed * smoothTime;
			change = Clamp(change, -maxChange, maxChange);
			target = current - change;
			float temp = (velocity + omega * change) * deltaTime;
			velocity = (velocity - omega * temp) * exp;
			float output = target + (change + temp) * exp;
			if (originalTo - current > 0f == output > originalTo) { output = originalTo; velocity = (output - originalTo) / deltaTime; }
			return output;
		}
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public float magnitude { get { return Mathf.Sqrt(x * x + y * y); } }
		public static Vector2 Lerp(Vector2 a, Vector2 b, float t) { t = Mathf.Clamp01(t); return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static bool operator ==(Vector2 a, Vector2 b) { return (a - b).magnitude < 1E-05f; }
		public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector2 v && x == v.x && y == v.y; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2; }
		public override string ToString() { return string.Format("({0:F1}, {1:F1})", x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }

		public float magnitude { get { return Mathf.Sqrt(x * x + y * y + z * z); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public Vector3 normalized { get { float m = magnitude; return m > 1E-05f ? this / m : zero; } }

		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static Vector3 Min(Vector3 a, Vector3 b) { return new Vector3(Mathf.Min(a.x, b.x), Mathf.Min(a.y, b.y), Mathf.Min(a.z, b.z)); }
		public static Vector3 Max(Vector3 a, Vector3 b) { return new Vector3(Mathf.Max(a.x, b.x), Mathf.Max(a.y, b.y), Mathf.Max(a.z, b.z)); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }

		public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 velocity, float smoothTime)
		{
			return SmoothDamp(current, target, ref velocity, smoothTime, Mathf.Infinity, Time.deltaTime);
		}

		/// <summary>A critically damped spring towards the target, its change held to maxSpeed.</summary>
		public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 velocity, float smoothTime, float maxSpeed, float deltaTime)
		{
			smoothTime = Mathf.Max(0.0001f, smoothTime);
			float omega = 2f / smoothTime, x = omega * deltaTime;
			float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
			Vector3 change = current - target, originalTo = target;
			float maxChange = maxSpeed * smoothTime;
			if (change.sqrMagnitude > maxChange * maxChange) change = change.normalized * maxChange;
			target = current - change;
			Vector3 temp = (velocity + omega * change) * deltaTime;
			velocity = (velocity - omega * temp) * exp;
			Vector3 output = target + (change + temp) * exp;
			if (Dot(originalTo - current, output - originalTo) > 0f) { output = originalTo; velocity = (output - originalTo) / deltaTime; }
			return output;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 9.99999944E-11f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 v && x == v.x && y == v.y && z == v.z; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			axis = axis.normalized;
			float half = angle * Mathf.Deg2Rad * 0.5f, s = Mathf.Sin(half);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, Mathf.Cos(half));
		}

		/// <summary>Rotates z degrees around z, then x around x, then y around y, as the engine does.</summary>
		public static Quaternion Euler(float x, float y, float z)
		{
			return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		}

		public static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }

		public Vector3 eulerAngles
		{
			get
			{
				float sinX = 2f * (w * x - y * z);
				float ex = Math.Abs(sinX) >= 1f ? Mathf.Sign(sinX) * 90f : (float)Math.Asin(sinX) * Mathf.Rad2Deg;
				float ey = Mathf.Atan2(2f * (w * y + x * z), 1f - 2f * (x * x + y * y)) * Mathf.Rad2Deg;
				float ez = Mathf.Atan2(2f * (w * z + x * y), 1f - 2f * (x * x + z * z)) * Mathf.Rad2Deg;
				return new Vector3(Mathf.Repeat(ex, 360f), Mathf.Repeat(ey, 360f), Mathf.Repeat(ez, 360f));
			}
			set { this = Euler(value); }
		}

		public static Quaternion LookRotation(Vector3 forward) { return LookRotation(forward, Vector3.up); }

		public static Quaternion LookRotation(Vector3 forward, Vector3 up)
		{
			if (forward == Vector3.zero) return identity;
			Vector3 f = forward.normalized;
			Vector3 r = Vector3.Cross(up, f);
			if (r.sqrMagnitude < 1E-10f) r = Vector3.Cross(Vector3.forward, f);
			r = r.normalized;
			Vector3 u = Vector3.Cross(f, r);
			float m00 = r.x, m01 = u.x, m02 = f.x, m10 = r.y, m11 = u.y, m12 = f.y, m20 = r.z, m21 = u.z, m22 = f.z;
			float trace = m00 + m11 + m22;
			Quaternion q;
			if (trace > 0f)
			{
				float s = Mathf.Sqrt(trace + 1f) * 2f;
				q = new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
			}
			else if (m00 > m11 && m00 > m22)
			{
				float s = Mathf.Sqrt(1f + m00 - m11 - m22) * 2f;
				q = new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
			}
			else if (m11 > m22)
			{
				float s = Mathf.Sqrt(1f + m11 - m00 - m22) * 2f;
				q = new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
			}
			else
			{
				float s = Mathf.Sqrt(1f + m22 - m00 - m11) * 2f;
				q = new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
			}
			return Normalize(q);
		}

		static Quaternion Normalize(Quaternion q)
		{
			float m = Mathf.Sqrt(Dot(q, q));
			return m < 1E-06f ? identity : new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
		}

		public static float Dot(Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }

		public static Quaternion Inverse(Quaternion q) { float n = Dot(q, q); return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n); }

		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t);
			if (Dot(a, b) < 0f) b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
			return Normalize(new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t));
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t);
			a = Normalize(a); b = Normalize(b);
			float cos = Dot(a, b);
			if (cos < 0f) { b = new Quaternion(-b.x, -b.y, -b.z, -b.w); cos = -cos; }
			if (cos > 0.9995f) return Lerp(a, b, t);
			float angle = (float)Math.Acos(cos), sin = Mathf.Sin(angle);
			float wa = Mathf.Sin((1f - t) * angle) / sin, wb = Mathf.Sin(t * angle) / sin;
			return new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var u = new Vector3(q.x, q.y, q.z);
			Vector3 t = 2f * Vector3.Cross(u, v);
			return v + q.w * t + Vector3.Cross(u, t);
		}

		public static bool operator ==(Quaternion a, Quaternion b) { return Dot(a, b) > 0.999999f; }
		public static bool operator !=(Quaternion a, Quaternion b) { return !(a == b); }
		public override bool Equals(object o) { return o is Quaternion q && x == q.x && y == q.y && z == q.z && w == q.w; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2 ^ w.GetHashCode() >> 1; }
		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1f) { }

		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color blue { get { return new Color(0, 0, 1, 1); } }

		public static Color Lerp(Color a, Color b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		/// <summary>
		/// This stub compares each channel exactly, unlike the engine, whose Color == treats the
		/// two as a four-component vector and also counts nearly equal colours as equal.
		/// </summary>
		public static bool operator ==(Color a, Color b) { return a.r == b.r && a.g == b.g && a.b == b.b && a.a == b.a; }
		public static bool operator !=(Color a, Color b) { return !(a == b); }
		public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
		public override bool Equals(object o) { return o is Color c && this == c; }
		public override int GetHashCode() { return r.GetHashCode() ^ g.GetHashCode() << 2 ^ b.GetHashCode() >> 2 ^ a.GetHashCode() >> 1; }
		public override string ToString() { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static implicit operator Color32(Color c)
		{
			return new Color32((byte)Mathf.RoundToInt(Mathf.Clamp01(c.r) * 255f), (byte)Mathf.RoundToInt(Mathf.Clamp01(c.g) * 255f),
				(byte)Mathf.RoundToInt(Mathf.Clamp01(c.b) * 255f), (byte)Mathf.RoundToInt(Mathf.Clamp01(c.a) * 255f));
		}

		public override string ToString() { return string.Format("RGBA({0}, {1}, {2}, {3})", r, g, b, a); }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public float xMax { get { return x + width; } }
		public float yMax { get { return y + height; } }
		public bool Contains(Vector3 p) { return p.x >= x && p.x < xMax && p.y >= y && p.y < yMax; }
		public override string ToString() { return string.Format("(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height); }
	}

	public struct Bounds
	{
		public Vector3 center, extents;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
		public Vector3 size { get { return extents * 2f; } set { extents = value * 0.5f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }

		public void SetMinMax(Vector3 min, Vector3 max) { extents = (max - min) * 0.5f; center = min + extents; }
		public void Encapsulate(Vector3 p) { SetMinMax(Vector3.Min(min, p), Vector3.Max(max, p)); }

		public bool Intersects(Bounds b)
		{
			return min.x <= b.max.x && max.x >= b.min.x && min.y <= b.max.y && max.y >= b.min.y && min.z <= b.max.z && max.z >= b.min.z;
		}

		public override string ToString() { return "Center: " + center + ", Extents: " + extents; }
	}

	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }

	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }
		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
		}
	}

	/// <summary>Hermite curve through its keys; the wrap modes repeat it before and after.</summary>
	public class AnimationCurve
	{
		public Keyframe[] keys;
		public WrapMode preWrapMode, postWrapMode;

		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public float Evaluate(float time)
		{
			if (keys == null || keys.Length == 0) return 0f;
			float start = keys[0].time, end = keys[keys.Length - 1].time, span = end - start;
			WrapMode mode = time < start ? preWrapMode : time > end ? postWrapMode : WrapMode.Clamp;
			if (span > 0f && mode == WrapMode.Loop) time = start + Mathf.Repeat(time - start, span);
			else if (span > 0f && mode == WrapMode.PingPong) time = start + Mathf.PingPong(time - start, span);
			if (time <= start) return keys[0].value;
			if (time >= end) return keys[keys.Length - 1].value;
			int i = 0;
			while (keys[i + 1].time < time) i++;
			Keyframe a = keys[i], b = keys[i + 1];
			float dt = b.time - a.time, t = (time - a.time) / dt;
			float t2 = t * t, t3 = t2 * t;
			// In this stub an infinite tangent goes into the Hermite sum as it is and gives an
			// infinite or NaN value, unlike the engine, which holds such a segment at the first
			// key's value.
			return (2 * t3 - 3 * t2 + 1) * a.value + (t3 - 2 * t2 + t) * dt * a.outTangent
				+ (-2 * t3 + 3 * t2) * b.value + (t3 - t2) * dt * b.inTangent;
		}
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		/// <summary>
		/// This stub reseeds a System.Random, so a given seed gives other numbers than the engine's
		/// own generator. The seed cannot be read back here, unlike the engine.
		/// </summary>
		public static int seed { set { generator = new System.Random(value); } }

		/// <summary>
		/// NextDouble stays below 1.0, so 1 comes out here only when the cast to float rounds up.
		/// The engine's value counts 1.0 among its results.
		/// </summary>
		public static float value { get { return (float)generator.NextDouble(); } }

		/// <summary>A float from min to max, both included.</summary>
		public static float Range(float min, float max) { return min + (max - min) * (float)generator.NextDouble(); }

		/// <summary>An int from min (included) to max (excluded); min where max is not above it.</summary>
		public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }

		public static Vector3 onUnitSphere
		{
			get
			{
				float z = Range(-1f, 1f), a = Range(0f, 2f * Mathf.PI), r = Mathf.Sqrt(1f - z * z);
				return new Vector3(r * Mathf.Cos(a), r * Mathf.Sin(a), z);
			}
		}

		public static Vector3 insideUnitSphere { get { return onUnitSphere * Mathf.Pow(value, 1f / 3f); } }
	}
}
