using UnityEngine;

/// <summary>
/// A wheel's helper: a skid trail while the grounded wheel slides sideways; for cars that ask, a
/// stabiliser that takes out part of the sideways slide and an anti-roll that damps tipping.
/// </summary>
public class WheelControl : MonoBehaviour
{
	public ParticleSystem wheelTrail;

	public float slideSpeedForTrail = 6f;

	public float stabilizerGrip = 0.5f;

	public float antiRollDamping = 0.05f;

	private WheelCollider wheel;

	private Rigidbody body;

	private bool needStabilizer;

	private bool needAnti;

	private bool isGrounded;

	private float sideSpeed;

	public void Init(bool needStabilizer, bool needAnti)
	{
		this.needStabilizer = needStabilizer;
		this.needAnti = needAnti;
		wheel = GetComponent<WheelCollider>();
		body = GetComponentInParent<Rigidbody>();
		StopPlayWheelTrail();
	}

	public void StopPlayWheelTrail()
	{
		if (!wheelTrail.isStopped)
		{
			wheelTrail.Stop();
		}
	}

	private void FixedUpdate()
	{
		WheelHit hit;
		isGrounded = wheel.GetGroundHit(out hit);
		Vector3 side = Vector3.Cross(Vector3.up, body.transform.forward).normalized;
		sideSpeed = Vector3.Dot(body.velocity, side);
		if (!isGrounded)
		{
			return;
		}
		// Each of the four wheels does a quarter of the work.
		if (needStabilizer)
		{
			body.AddForce(-side * sideSpeed * stabilizerGrip * 0.25f, ForceMode.Acceleration);
		}
		if (needAnti)
		{
			Vector3 av = body.angularVelocity;
			float keep = 1f - antiRollDamping * 0.25f;
			body.angularVelocity = new Vector3(av.x * keep, av.y, av.z * keep);
		}
	}

	private void Update()
	{
		if (isGrounded && Mathf.Abs(sideSpeed) > slideSpeedForTrail)
		{
			if (wheelTrail.isStopped)
			{
				wheelTrail.Play();
			}
		}
		else
		{
			StopPlayWheelTrail();
		}
	}
}
