// Stand-in for the Unity engine: a wheel; it touches the flat ground when its centre is within radius + 0.1 of y = 0. Wheels take no part in contacts.
namespace UnityEngine;

public sealed class WheelCollider : Collider
{
	public float radius = 0.4f;

	public override Bounds bounds { get { return new Bounds(transform.position, Vector3.one * (2f * radius)); } }

	public bool GetGroundHit(out WheelHit hit)
	{
		hit = default(WheelHit);
		Vector3 p = transform.position;
		if (!enabled || p.y > radius + 0.1f) return false;
		Rigidbody body = attachedRigidbody;
		hit.point = new Vector3(p.x, 0f, p.z);
		hit.normal = Vector3.up;
		hit.collider = this;
		hit.sidewaysSlip = body != null ? Vector3.Dot(body.velocity, transform.right) : 0f;
		return true;
	}

	public void GetWorldPose(out Vector3 pos, out Quaternion quat)
	{
		pos = transform.position;
		quat = transform.rotation;
	}
}
