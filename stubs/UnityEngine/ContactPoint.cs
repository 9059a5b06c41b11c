// Stand-in for the Unity engine: a contact of a collision.
namespace UnityEngine;

public struct ContactPoint
{
	public Vector3 point;
}
