using UnityEngine;

/// <summary>
/// Moves the camera rig over its target on the ground plane with SmoothDamp, keeping its own
/// height; smoothDampTime 0 snaps it there.
/// </summary>
public class CameraSpecialFollow : MonoObjectGame
{
	public float smoothDampTime = 0.15f;

	private Transform target;

	private Vector3 velocity;

	private bool isStopFollow;

	public void SetTarget(Transform t)
	{
		target = t;
		velocity = Vector3.zero;
	}

	public void SetStopFollow(bool b)
	{
		isStopFollow = b;
	}

	public override void FixedUpdateGame()
	{
		if (target == null || isStopFollow)
		{
			return;
		}
		Vector3 goal = target.position;
		goal.y = base.transform.position.y;
		if (smoothDampTime <= 0f)
		{
			velocity = Vector3.zero;
			base.transform.position = goal;
		}
		else
		{
			base.transform.position = Vector3.SmoothDamp(base.transform.position, goal, ref velocity, smoothDampTime);
		}
	}
}
