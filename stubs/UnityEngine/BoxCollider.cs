// Stand-in for the Unity engine: a box collider (world bounds of its transformed box).
namespace UnityEngine;

public sealed class BoxCollider : Collider
{
	public Vector3 center;
	public Vector3 size = Vector3.one;

	public override Bounds bounds
	{
		get
		{
			Transform t = transform;
			Vector3 e = size * 0.5f;
			Bounds b = new Bounds(t.TransformPoint(center - e), Vector3.zero);
			for (int i = 1; i < 8; i++)
			{
				b.Encapsulate(t.TransformPoint(center + new Vector3((i & 1) != 0 ? e.x : -e.x, (i & 2) != 0 ? e.y : -e.y, (i & 4) != 0 ? e.z : -e.z)));
			}
			return b;
		}
	}
}
