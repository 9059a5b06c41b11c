// Stand-in for the Unity engine: the 3D vector.
using System;

namespace UnityEngine;

public struct Vector3
{
	public float x;
	public float y;
	public float z;

	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

	public static Vector3 zero => new Vector3(0f, 0f, 0f);
	public static Vector3 one => new Vector3(1f, 1f, 1f);
	public static Vector3 up => new Vector3(0f, 1f, 0f);
	public static Vector3 right => new Vector3(1f, 0f, 0f);
	public static Vector3 forward => new Vector3(0f, 0f, 1f);

	public float sqrMagnitude => x * x + y * y + z * z;
	public float magnitude => (float)Math.Sqrt(sqrMagnitude);
	public Vector3 normalized => Normalize(this);

	public static Vector3 Normalize(Vector3 v) => v.magnitude > 1E-05f ? v / v.magnitude : zero;
	public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
	public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
	public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);

	public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDelta)
	{
		Vector3 d = target - current;
		float m = d.magnitude;
		return m <= maxDelta || m == 0f ? target : current + d / m * maxDelta;
	}

	public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 velocity, float smoothTime, float maxSpeed = Mathf.Infinity)
	{
		return SmoothDamp(current, target, ref velocity, smoothTime, maxSpeed, Time.deltaTime);
	}

	/// <summary>
	/// This stub damps each axis on its own with Mathf.SmoothDamp, so maxSpeed caps each axis and a
	/// diagonal move can go faster; Unity's Vector3.SmoothDamp caps the length of the whole change
	/// vector.
	/// </summary>
	public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 velocity, float smoothTime, float maxSpeed, float deltaTime)
	{
		Vector3 r = current;
		for (int i = 0; i < 3; i++)
		{
			float v = velocity[i];
			r[i] = Mathf.SmoothDamp(current[i], target[i], ref v, smoothTime, maxSpeed, deltaTime);
			velocity[i] = v;
		}
		return r;
	}

	public float this[int i]
	{
		// Any index other than 0 or 1 gives z in this stub; Unity throws IndexOutOfRangeException.
		get => i == 0 ? x : i == 1 ? y : z;
		set { if (i == 0) x = value; else if (i == 1) y = value; else z = value; }
	}

	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
	public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	public static Vector3 operator *(float d, Vector3 a) => a * d;
	public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
	public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 9.99999944E-11f;
	public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

	/// <summary>
	/// Equality here uses the approximate ==, while Unity's Vector3.Equals compares the components
	/// exactly.
	/// </summary>
	public override bool Equals(object o) => o is Vector3 && this == (Vector3)o;
	public override int GetHashCode() => x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2);
	public override string ToString() => "(" + x.ToString("F2") + ", " + y.ToString("F2") + ", " + z.ToString("F2") + ")";
}
