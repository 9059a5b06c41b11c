// Stand-in for the Unity engine: a wheel; it touches the flat ground when its centre is within radius + 0.1 of y = 0 and it is not within water. Wheels take no part in contacts.
namespace UnityEngine;

public sealed class WheelCollider : Collider
{
	public float radius = 0.4f;

	public override Bounds bounds => new Bounds(transform.position, Vector3.one * (2f * radius));

	public bool GetGroundHit(out WheelHit hit)
	{
		Vector3 p = transform.position;
		hit = default(WheelHit);
		return enabled && Mathf.Abs(p.y) <= radius + 0.1f && !Physics.OverWater(p);
	}
}
