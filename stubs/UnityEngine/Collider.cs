// Stand-in for the Unity engine: the collider base; without a shape of its own it is a sphere of radius 1 at its position.
namespace UnityEngine;

public class Collider : Component
{
	public bool isTrigger;
	public bool enabled = true;

	public virtual Bounds bounds => new Bounds(transform.position, Vector3.one * 2f);
	public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();

	public Vector3 ClosestPointOnBounds(Vector3 position) { return bounds.ClosestPoint(position); }
}
