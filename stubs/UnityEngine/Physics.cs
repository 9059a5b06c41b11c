// Stand-in for the Unity engine: plain physics (bodies integrated over flat ground at y = 0, none within triggers on the Water layer, overlapping boxes as contacts and triggers); raycasts find nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public static class Physics
{
	public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
	static Dictionary<long, Collider[]> touching = new Dictionary<long, Collider[]>();
	static Bounds[] water = new Bounds[0];

	public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = -5)
	{
		hitInfo = default(RaycastHit);
		return false;
	}

	internal static void Reset() { touching.Clear(); water = new Bounds[0]; }

	/// <summary>No ground at p: within the x/z of a trigger on the Water layer (4) as of the last step, and not above its top.</summary>
	internal static bool OverWater(Vector3 p) => Array.Exists(water, w => p.x >= w.min.x && p.x <= w.max.x && p.z >= w.min.z && p.z <= w.max.z && p.y <= w.max.y);

	static bool Dynamic(Rigidbody rb) => rb != null && !rb.isKinematic;
	static GameObject Body(Collider c) => c.attachedRigidbody?.gameObject ?? c.transform.root.gameObject;
	static void Send(GameObject go, string m, object arg) { go.SendMessage(m, arg, SendMessageOptions.DontRequireReceiver); }

	/// <summary>
	/// One fixed step: bodies move; then every pair of enabled colliders of different roots whose
	/// bounds overlap (non-triggers within a 0.05 skin) is a contact: triggers send Enter/Stay/Exit,
	/// others OnCollisionEnter/Exit to both bodies. Wheels take no part. Water-layer triggers are kept for OverWater.
	/// </summary>
	internal static void Step(float dt)
	{
		List<Collider> cols = new List<Collider>();
		foreach (GameObject go in PlayerLoop.objects.ToArray())
		{
			foreach (Component c in go.components)
			{
				if (!go.Live) break;
				if (c is Rigidbody) ((Rigidbody)c).Integrate(dt);
				else if (c is Collider && ((Collider)c).enabled && !(c is WheelCollider)) cols.Add((Collider)c);
			}
		}
		water = cols.FindAll(c => c.isTrigger && c.gameObject.layer == 4).ConvertAll(c => c.bounds).ToArray();
		int n = cols.Count;
		Bounds[] b = cols.ConvertAll(c => c.bounds).ToArray();
		Rigidbody[] rbs = cols.ConvertAll(c => c.attachedRigidbody).ToArray();
		Transform[] roots = cols.ConvertAll(c => c.transform.root).ToArray();
		Dictionary<long, Collider[]> now = new Dictionary<long, Collider[]>();
		List<Action> messages = new List<Action>();
		for (int i = 0; i < n; i++)
		{
			for (int j = i + 1; j < n; j++)
			{
				Collider x = cols[i], y = cols[j];
				bool trigger = x.isTrigger || y.isTrigger;
				if (roots[i] == roots[j] || (trigger ? rbs[i] == null && rbs[j] == null : !Dynamic(rbs[i]) && !Dynamic(rbs[j]))) continue;
				Bounds bx = b[i], by = b[j];
				if (!trigger)
				{
					bx.extents += Vector3.one * 0.05f;
					by.extents += Vector3.one * 0.05f;
				}
				if (!bx.Intersects(by)) continue;
				long key = Math.Min(x.id, y.id) * (1L << 32) + Math.Max(x.id, y.id);
				now[key] = new[] { x, y };
				bool fresh = !touching.ContainsKey(key);
				if (trigger) messages.Add(() => Trigger(fresh ? "OnTriggerEnter" : "OnTriggerStay", x, y));
				Collision[] hit = trigger ? null : Contact(x, y, rbs[i], rbs[j], b[i], b[j], dt);
				if (!trigger && fresh) messages.Add(() => { Send(Body(x), "OnCollisionEnter", hit[0]); Send(Body(y), "OnCollisionEnter", hit[1]); });
			}
		}
		foreach (KeyValuePair<long, Collider[]> p in touching)
		{
			Collider x = p.Value[0], y = p.Value[1];
			if (now.ContainsKey(p.Key) || !x || !y || !x.enabled || !y.enabled || !x.gameObject.Live || !y.gameObject.Live) continue;
			if (x.isTrigger || y.isTrigger) messages.Add(() => Trigger("OnTriggerExit", x, y));
			Collision[] hit = x.isTrigger || y.isTrigger ? null : Contact(x, y, x.attachedRigidbody, y.attachedRigidbody, x.bounds, y.bounds, 0f);
			if (hit != null) messages.Add(() => { Send(Body(x), "OnCollisionExit", hit[0]); Send(Body(y), "OnCollisionExit", hit[1]); });
		}
		touching = now;
		messages.ForEach(a => a());
	}

	/// <summary>A trigger hears of the other collider; the other's body hears of the trigger.</summary>
	static void Trigger(string m, Collider x, Collider y)
	{
		if (x.isTrigger) Send(x.gameObject, m, y);
		if (x.isTrigger && !y.isTrigger) Send(Body(y), m, x);
		if (y.isTrigger) Send(y.gameObject, m, x);
		if (y.isTrigger && !x.isTrigger) Send(Body(x), m, y);
	}

	/// <summary>
	/// Both sides' Collision, measured before the response; then, if the boxes overlap, a plain inelastic
	/// response along the horizontal axis of least overlap: bodies pushed apart, approach speed shared by mass.
	/// </summary>
	static Collision[] Contact(Collider x, Collider y, Rigidbody rx, Rigidbody ry, Bounds bx, Bounds by, float dt)
	{
		Vector3 lo = new Vector3(Math.Max(bx.min.x, by.min.x), Math.Max(bx.min.y, by.min.y), Math.Max(bx.min.z, by.min.z));
		Vector3 hi = new Vector3(Math.Min(bx.max.x, by.max.x), Math.Min(bx.max.y, by.max.y), Math.Min(bx.max.z, by.max.z));
		Vector3 o = hi - lo, d = bx.center - by.center;
		Vector3 normal = o.x < o.z ? new Vector3(d.x < 0f ? -1f : 1f, 0f, 0f) : new Vector3(0f, 0f, d.z < 0f ? -1f : 1f);
		Vector3 vx = rx != null ? rx.velocity : Vector3.zero, vy = ry != null ? ry.velocity : Vector3.zero;
		float ix = Dynamic(rx) ? 1f / rx.mass : 0f, iy = Dynamic(ry) ? 1f / ry.mass : 0f;
		float approach = Vector3.Dot(vx - vy, normal);
		float impulse = ix + iy > 0f ? Math.Max(0f, -approach) / (ix + iy) : 0f;
		Collision[] r = { Side(y, ry, normal * impulse, vy - vx, (lo + hi) * 0.5f), Side(x, rx, normal * -impulse, vx - vy, (lo + hi) * 0.5f) };
		if (dt > 0f && o.x > 0f && o.y > 0f && o.z > 0f)
		{
			float depth = Math.Min(o.x, o.z) / (ix + iy);
			if (ix > 0f) rx.transform.position += normal * Math.Min(depth * ix, rx.maxDepenetrationVelocity * dt);
			if (iy > 0f) ry.transform.position -= normal * Math.Min(depth * iy, ry.maxDepenetrationVelocity * dt);
			if (ix > 0f) rx.velocity += normal * (impulse * ix);
			if (iy > 0f) ry.velocity -= normal * (impulse * iy);
		}
		return r;
	}

	static Collision Side(Collider other, Rigidbody otherBody, Vector3 impulse, Vector3 relative, Vector3 point)
	{
		Transform t = otherBody != null ? otherBody.transform : other.transform;
		return new Collision
		{
			impulse = impulse,
			relativeVelocity = relative,
			rigidbody = otherBody,
			transform = t,
			gameObject = t.gameObject,
			contacts = new[] { new ContactPoint { point = point } }
		};
	}
}
