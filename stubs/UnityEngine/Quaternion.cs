// Stand-in for the Unity engine: rotations as quaternions, with Unity's left-handed Euler order (Z, then X, then Y).
using System;

namespace UnityEngine;

public struct Quaternion
{
	public float x;
	public float y;
	public float z;
	public float w;

	public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

	public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

	public static Quaternion AngleAxis(float angle, Vector3 axis)
	{
		axis = axis.normalized;
		float s = (float)Math.Sin(angle * Math.PI / 360.0);
		return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(angle * Math.PI / 360.0));
	}

	public static Quaternion Euler(float x, float y, float z) => AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
	public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);

	public Vector3 eulerAngles
	{
		get
		{
			double m12 = 2.0 * (y * z - w * x), ax, ay, az = 0.0;
			if (Math.Abs(m12) < 0.99999)
			{
				ax = Math.Asin(-m12);
				ay = Math.Atan2(2.0 * (x * z + w * y), 1.0 - 2.0 * (x * x + y * y));
				az = Math.Atan2(2.0 * (x * y + w * z), 1.0 - 2.0 * (x * x + z * z));
			}
			else
			{
				ax = m12 < 0 ? Math.PI / 2 : -Math.PI / 2;
				ay = Math.Atan2(2.0 * (w * y - x * z), 1.0 - 2.0 * (y * y + z * z));
			}
			return new Vector3(Wrap(ax), Wrap(ay), Wrap(az));
		}
		set { this = Euler(value); }
	}

	static float Wrap(double r)
	{
		float a = (float)(r * 180.0 / Math.PI) % 360f;
		return a < 0f ? (a + 360f) % 360f : a;
	}

	public Quaternion normalized
	{
		get
		{
			float m = (float)Math.Sqrt(Dot(this, this));
			return m < 1E-10f ? identity : new Quaternion(x / m, y / m, z / m, w / m);
		}
	}

	public static Quaternion Inverse(Quaternion q)
	{
		float n = Dot(q, q);
		return n < 1E-20f ? identity : new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
	}

	public static float Dot(Quaternion a, Quaternion b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;

	/// <summary>Facing forward with no roll (the up given is taken as world up).</summary>
	public static Quaternion LookRotation(Vector3 forward, Vector3 up = default(Vector3))
	{
		Vector3 f = forward.normalized;
		return f == Vector3.zero ? identity : Euler((float)(-Math.Asin(f.y) * 180.0 / Math.PI), (float)(Math.Atan2(f.x, f.z) * 180.0 / Math.PI), 0f);
	}

	public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
		a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
		a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
		a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
		a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

	public static Vector3 operator *(Quaternion q, Vector3 v)
	{
		Vector3 u = new Vector3(q.x, q.y, q.z), t = 2f * Vector3.Cross(u, v);
		return v + q.w * t + Vector3.Cross(u, t);
	}

	public static bool operator ==(Quaternion a, Quaternion b) => Dot(a, b) > 0.999999f;
	public static bool operator !=(Quaternion a, Quaternion b) => !(a == b);

	public override bool Equals(object o) => o is Quaternion && this == (Quaternion)o;
	public override int GetHashCode() => x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1);
}
