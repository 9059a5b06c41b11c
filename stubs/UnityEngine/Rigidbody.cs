// Stand-in for the Unity engine: a plain rigid body (forces gathered and applied each fixed step, gravity, drag, ground at y = 0, tyre grip).
using System;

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
	[NonSerialized] Vector3 force, accel, impulse, dv, torque, angAccel, angImpulse, dw;

	public float mass { get { return m; } set { m = Math.Max(1E-07f, value); } }
	public Vector3 position { get { return transform.position; } set { transform.position = value; } }
	public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

	public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force)
	{
		if (mode == ForceMode.Force) force += f;
		else if (mode == ForceMode.Acceleration) accel += f;
		else if (mode == ForceMode.Impulse) impulse += f;
		else dv += f;
	}

	/// <summary>Torque over a plain inertia equal to the mass.</summary>
	public void AddTorque(Vector3 t, ForceMode mode = ForceMode.Force)
	{
		if (mode == ForceMode.Force) torque += t;
		else if (mode == ForceMode.Acceleration) angAccel += t;
		else if (mode == ForceMode.Impulse) angImpulse += t;
		else dw += t;
	}

	internal void Integrate(float dt)
	{
		if (!isKinematic)
		{
			Vector3 g = useGravity ? Physics.gravity : Vector3.zero;
			velocity += (force / m + accel + g) * dt + impulse / m + dv;
			angularVelocity += (torque / m + angAccel) * dt + angImpulse / m + dw;
		}
		force = accel = impulse = dv = torque = angAccel = angImpulse = dw = Vector3.zero;
		if (isKinematic) return;
		velocity *= Math.Max(0f, 1f - drag * dt);
		angularVelocity *= Math.Max(0f, 1f - angularDrag * dt);
		if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity.normalized * maxAngularVelocity;
		Transform t = transform;
		if (Grounded())
		{
			Vector3 side = t.right;
			velocity -= side * Vector3.Dot(velocity, side) * Math.Min(1f, 10f * dt);
		}
		Vector3 p = t.position + velocity * dt;
		if (p.y < 0f)
		{
			p.y = 0f;
			if (velocity.y < 0f) velocity.y = 0f;
		}
		t.position = p;
		float w = angularVelocity.magnitude;
		if (w > 0f) t.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angularVelocity / w) * t.rotation;
	}

	bool Grounded()
	{
		WheelHit hit;
		foreach (WheelCollider w in GetComponentsInChildren<WheelCollider>())
		{
			if (w.enabled && w.GetGroundHit(out hit)) return true;
		}
		return false;
	}
}
