// Stand-in for the Unity engine: a plain navigation agent; the whole ground is walkable, so a path is the straight line to the destination.
using System;

namespace UnityEngine.AI;

public sealed class NavMeshAgent : Behaviour
{
	public float speed = 3.5f;
	public float stoppingDistance;
	public bool updateRotation = true;
	bool moveTransform = true;
	[NonSerialized] Vector3 target, sim;
	[NonSerialized] bool path;

	public bool isOnNavMesh => isActiveAndEnabled;
	public bool hasPath => path && isOnNavMesh;
	public float remainingDistance => path ? Flat(target - nextPosition).magnitude : 0f;

	/// <summary>When false the agent moves only its own nextPosition, not the transform.</summary>
	public bool updatePosition
	{
		get => moveTransform;
		set { if (moveTransform) sim = transform.position; moveTransform = value; }
	}

	public Vector3 nextPosition
	{
		get => moveTransform ? transform.position : sim;
		set { sim = value; if (moveTransform) transform.position = value; }
	}

	/// <summary>Toward the destination at speed; zero within stoppingDistance.</summary>
	public Vector3 desiredVelocity
	{
		get
		{
			Vector3 d = Flat(target - nextPosition);
			return !hasPath || d.magnitude <= Math.Max(stoppingDistance, 0.001f) ? Vector3.zero : d.normalized * speed;
		}
	}

	static Vector3 Flat(Vector3 v) => new Vector3(v.x, 0f, v.z);

	public bool SetDestination(Vector3 target)
	{
		if (!isOnNavMesh)
		{
			Debug.LogError("\"SetDestination\" can only be called on an active agent that has been placed on a NavMesh.");
			return false;
		}
		this.target = target;
		return path = true;
	}

	public void ResetPath() { path = false; }

	internal override void OnEnabled() { sim = transform.position; }

	internal override void Tick()
	{
		Vector3 v = desiredVelocity, from = nextPosition;
		if (v == Vector3.zero) return;
		nextPosition = Vector3.MoveTowards(from, new Vector3(target.x, from.y, target.z), speed * Time.deltaTime);
		if (updateRotation && moveTransform) transform.rotation = Quaternion.LookRotation(v);
	}
}
