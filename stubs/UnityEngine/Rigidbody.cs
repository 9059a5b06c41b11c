// Stand-in for the Unity engine: a plain rigid body (forces gathered and applied each fixed step, gravity, drag, ground at y = 0 save within water, whose sides hold a body below ground, tyre grip).
using System;
using System.Linq;

namespace UnityEngine;

public sealed class Rigidbody : Component
{
	[NonSerialized] public Vector3 velocity;
	[NonSerialized] public Vector3 angularVelocity;
	public float drag;
	public float angularDrag = 0.05f;
	public Vector3 centerOfMass;
	public bool useGravity = true;
	public bool isKinematic;
	public float maxDepenetrationVelocity = float.PositiveInfinity;
	public float maxAngularVelocity = 7f;
	float m = 1f;
	[NonSerialized] readonly Vector3[] push = new Vector3[6], turn = new Vector3[6];

	public float mass { get => m; set => m = Math.Max(1E-07f, value); }

	public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force) { push[(int)mode] += f; }

	/// <summary>Torque over a plain inertia equal to the mass.</summary>
	public void AddTorque(Vector3 t, ForceMode mode = ForceMode.Force) { turn[(int)mode] += t; }

	Vector3 Change(Vector3[] a, Vector3 g, float dt) => (a[0] / m + a[5] + g) * dt + a[1] / m + a[2];

	internal void Integrate(float dt)
	{
		Vector3 dv = Change(push, useGravity ? Physics.gravity : Vector3.zero, dt), dw = Change(turn, Vector3.zero, dt);
		Array.Clear(push);
		Array.Clear(turn);
		if (isKinematic) return;
		velocity = (velocity + dv) * Math.Max(0f, 1f - drag * dt);
		angularVelocity = (angularVelocity + dw) * Math.Max(0f, 1f - angularDrag * dt);
		if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity.normalized * maxAngularVelocity;
		Transform t = transform;
		if (Grounded())
		{
			Vector3 side = t.right;
			velocity -= side * Vector3.Dot(velocity, side) * Math.Min(1f, 10f * dt);
			// Wheel contacts jitter, so a grounded body's spin is never exactly zero.
			if (angularVelocity.y == 0f) angularVelocity.y = 1E-05f;
		}
		Vector3 p = t.position + velocity * dt;
		// Below ground a body is in water, whose sides hold it.
		if (t.position.y < 0f && !Physics.OverWater(p))
		{
			p = new Vector3(t.position.x, p.y, t.position.z);
			velocity = new Vector3(0f, velocity.y, 0f);
		}
		if (p.y < 0f && !Physics.OverWater(p))
		{
			p.y = 0f;
			if (velocity.y < 0f) velocity.y = 0f;
		}
		t.position = p;
		float w = angularVelocity.magnitude;
		if (w > 0f) t.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angularVelocity / w) * t.rotation;
	}

	bool Grounded() => GetComponentsInChildren<WheelCollider>().Any(w => w.GetGroundHit(out WheelHit hit));
}
