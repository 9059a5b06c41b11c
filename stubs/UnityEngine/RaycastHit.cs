// Stand-in for the Unity engine: a ray hit (never filled here: the world has no level geometry).
namespace UnityEngine;

public struct RaycastHit
{
	public Vector3 point;
	public Vector3 normal;
	public float distance;
	public Collider collider;
}
