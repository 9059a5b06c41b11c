// Stand-in for the Unity engine: what OnCollisionEnter/Exit receive, seen from one side (the other side's body and motion).
namespace UnityEngine;

public class Collision
{
	public Vector3 impulse;
	public Vector3 relativeVelocity;
	public Rigidbody rigidbody;
	public Transform transform;
	public GameObject gameObject;
	public ContactPoint[] contacts;
}
