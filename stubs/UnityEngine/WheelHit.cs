// Stand-in for the Unity engine: a wheel's ground contact.
namespace UnityEngine;

public struct WheelHit
{
	public Vector3 point;
	public Vector3 normal;
	public Collider collider;
}
