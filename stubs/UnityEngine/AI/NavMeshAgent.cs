// Stand-in for the Unity engine: a plain navigation agent; the whole ground is walkable, so a path is the straight line to the destination.
using System;

namespace UnityEngine.AI
{
	public sealed class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public float stoppingDistance;
		public bool updateRotation = true;
		public bool isStopped;
		bool moveTransform = true;
		[NonSerialized] Vector3 target, sim;
		[NonSerialized] bool path;

		public bool isOnNavMesh { get { return isActiveAndEnabled; } }
		public bool hasPath { get { return path && isOnNavMesh; } }
		public Vector3 destination { get { return target; } set { SetDestination(value); } }

		public bool updatePosition
		{
			get { return moveTransform; }
			set { if (!value && moveTransform) sim = transform.position; moveTransform = value; }
		}

		public Vector3 nextPosition
		{
			get { return moveTransform ? transform.position : sim; }
			set { sim = value; if (moveTransform) transform.position = value; }
		}

		public float remainingDistance { get { return path ? Flat(target - nextPosition).magnitude : 0f; } }

		/// <summary>Toward the destination at speed; zero within stoppingDistance.</summary>
		public Vector3 desiredVelocity
		{
			get
			{
				if (!hasPath || isStopped) return Vector3.zero;
				Vector3 d = Flat(target - nextPosition);
				return d.magnitude <= Math.Max(stoppingDistance, 0.001f) ? Vector3.zero : d.normalized * speed;
			}
		}

		public Vector3 velocity { get { return desiredVelocity; } }

		static Vector3 Flat(Vector3 v) { return new Vector3(v.x, 0f, v.z); }

		public bool SetDestination(Vector3 target)
		{
			if (!isOnNavMesh)
			{
				Debug.LogError("\"SetDestination\" can only be called on an active agent that has been placed on a NavMesh.");
				return false;
			}
			this.target = target;
			path = true;
			return true;
		}

		public void ResetPath() { path = false; }

		public bool Warp(Vector3 position)
		{
			nextPosition = position;
			return true;
		}

		internal override void OnEnabled() { sim = transform.position; }

		internal override void Tick()
		{
			Vector3 v = desiredVelocity;
			if (v == Vector3.zero) return;
			Vector3 from = nextPosition, to = new Vector3(target.x, from.y, target.z);
			nextPosition = Vector3.MoveTowards(from, to, speed * Time.deltaTime);
			if (updateRotation && moveTransform) transform.rotation = Quaternion.LookRotation(v);
		}
	}
}
