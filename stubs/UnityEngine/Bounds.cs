// Stand-in for the Unity engine: an axis-aligned box.
namespace UnityEngine;

public struct Bounds
{
	public Vector3 center;
	public Vector3 extents;

	public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }

	public Vector3 min => center - extents;
	public Vector3 max => center + extents;

	public bool Intersects(Bounds o) => min.x <= o.max.x && max.x >= o.min.x && min.y <= o.max.y && max.y >= o.min.y && min.z <= o.max.z && max.z >= o.min.z;

	public Vector3 ClosestPoint(Vector3 p) => new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));

	public void Encapsulate(Vector3 p)
	{
		Vector3 a = min, b = max;
		for (int i = 0; i < 3; i++)
		{
			a[i] = Mathf.Min(a[i], p[i]);
			b[i] = Mathf.Max(b[i], p[i]);
		}
		center = (a + b) * 0.5f;
		extents = (b - a) * 0.5f;
	}
}
