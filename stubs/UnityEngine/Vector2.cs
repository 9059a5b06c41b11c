// Stand-in for the Unity engine: the 2D vector.
namespace UnityEngine;

public struct Vector2
{
	public float x;
	public float y;

	public Vector2(float x, float y) { this.x = x; this.y = y; }

	public static Vector2 zero => new Vector2(0f, 0f);
	public float sqrMagnitude => x * x + y * y;
	public float magnitude => (float)System.Math.Sqrt(x * x + y * y);
	public Vector2 normalized => magnitude > 1E-05f ? this / magnitude : zero;

	public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
	public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
	public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
	public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
	public static bool operator ==(Vector2 a, Vector2 b) => (a - b).sqrMagnitude < 9.99999944E-11f;
	public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
	public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);

	/// <summary>
	/// Equality here uses the approximate ==, while Unity's Vector2.Equals compares the components
	/// exactly.
	/// </summary>
	public override bool Equals(object o) => o is Vector2 && this == (Vector2)o;
	public override int GetHashCode() => x.GetHashCode() ^ (y.GetHashCode() << 2);
}
