// Stand-in for the Unity engine: plain physics (body integration on flat ground at y = 0, box overlaps as contacts and triggers); raycasts find nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		const float Skin = 0.05f;
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		static Dictionary<long, Collider[]> touching = new Dictionary<long, Collider[]>();

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = -5)
		{
			return false;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = -5)
		{
			hitInfo = default(RaycastHit);
			return false;
		}

		internal static void Reset() { touching.Clear(); }

		static bool Dynamic(Rigidbody rb) { return rb != null && !rb.isKinematic; }

		static GameObject Body(Collider c, Rigidbody rb) { return rb != null ? rb.gameObject : c.transform.root.gameObject; }

		/// <summary>One fixed step: integrate bodies, then find overlapping collider pairs (other roots) and send their messages.</summary>
		internal static void Step(float dt)
		{
			List<Collider> cols = new List<Collider>();
			foreach (GameObject go in PlayerLoop.objects.ToArray())
			{
				if (!go.Live) continue;
				foreach (Component c in go.components)
				{
					if (c is Rigidbody) ((Rigidbody)c).Integrate(dt);
					else if (c is Collider && ((Collider)c).enabled && !(c is WheelCollider)) cols.Add((Collider)c);
				}
			}
			int n = cols.Count;
			Bounds[] b = new Bounds[n];
			Rigidbody[] rbs = new Rigidbody[n];
			Transform[] roots = new Transform[n];
			for (int i = 0; i < n; i++)
			{
				b[i] = cols[i].bounds;
				rbs[i] = cols[i].attachedRigidbody;
				roots[i] = cols[i].transform.root;
			}
			Dictionary<long, Collider[]> now = new Dictionary<long, Collider[]>();
			List<Action> messages = new List<Action>();
			for (int i = 0; i < n; i++)
			{
				for (int j = i + 1; j < n; j++)
				{
					if (roots[i] == roots[j]) continue;
					Collider x = cols[i], y = cols[j];
					Rigidbody rx = rbs[i], ry = rbs[j];
					bool trigger = x.isTrigger || y.isTrigger;
					if (trigger ? rx == null && ry == null : !Dynamic(rx) && !Dynamic(ry)) continue;
					Bounds bx = b[i], by = b[j];
					if (!trigger)
					{
						bx.extents += Vector3.one * Skin;
						by.extents += Vector3.one * Skin;
					}
					if (!bx.Intersects(by)) continue;
					long key = x.id < y.id ? ((long)x.id << 32) | (uint)y.id : ((long)y.id << 32) | (uint)x.id;
					now[key] = new[] { x, y };
					bool fresh = !touching.ContainsKey(key);
					if (trigger)
					{
						string m = fresh ? "OnTriggerEnter" : "OnTriggerStay";
						messages.Add(() => Trigger(m, x, y, rx, ry));
					}
					else
					{
						Collision[] hit = Contact(x, y, rx, ry, b[i], b[j], dt);
						if (fresh)
						{
							messages.Add(() => Body(x, rx).SendMessage("OnCollisionEnter", hit[0], SendMessageOptions.DontRequireReceiver));
							messages.Add(() => Body(y, ry).SendMessage("OnCollisionEnter", hit[1], SendMessageOptions.DontRequireReceiver));
						}
					}
				}
			}
			foreach (KeyValuePair<long, Collider[]> p in touching)
			{
				Collider x = p.Value[0], y = p.Value[1];
				if (now.ContainsKey(p.Key) || !x || !y || !x.enabled || !y.enabled || !x.gameObject.Live || !y.gameObject.Live) continue;
				Rigidbody rx = x.attachedRigidbody, ry = y.attachedRigidbody;
				if (x.isTrigger || y.isTrigger)
				{
					messages.Add(() => Trigger("OnTriggerExit", x, y, rx, ry));
				}
				else
				{
					Collision[] hit = Contact(x, y, rx, ry, x.bounds, y.bounds, 0f);
					messages.Add(() => Body(x, rx).SendMessage("OnCollisionExit", hit[0], SendMessageOptions.DontRequireReceiver));
					messages.Add(() => Body(y, ry).SendMessage("OnCollisionExit", hit[1], SendMessageOptions.DontRequireReceiver));
				}
			}
			touching = now;
			foreach (Action a in messages) a();
		}

		static void Trigger(string m, Collider x, Collider y, Rigidbody rx, Rigidbody ry)
		{
			if (x.isTrigger)
			{
				x.gameObject.SendMessage(m, y, SendMessageOptions.DontRequireReceiver);
				if (!y.isTrigger) Body(y, ry).SendMessage(m, x, SendMessageOptions.DontRequireReceiver);
			}
			if (y.isTrigger)
			{
				y.gameObject.SendMessage(m, x, SendMessageOptions.DontRequireReceiver);
				if (!x.isTrigger) Body(x, rx).SendMessage(m, y, SendMessageOptions.DontRequireReceiver);
			}
		}

		/// <summary>
		/// The two sides' Collision (measured before the response), then, when the boxes overlap, a plain
		/// inelastic response along the horizontal axis of least overlap: bodies pushed apart and their
		/// approach along it taken out, shared by mass.
		/// </summary>
		static Collision[] Contact(Collider x, Collider y, Rigidbody rx, Rigidbody ry, Bounds bx, Bounds by, float dt)
		{
			float ox = Math.Min(bx.max.x, by.max.x) - Math.Max(bx.min.x, by.min.x);
			float oy = Math.Min(bx.max.y, by.max.y) - Math.Max(bx.min.y, by.min.y);
			float oz = Math.Min(bx.max.z, by.max.z) - Math.Max(bx.min.z, by.min.z);
			Vector3 d = bx.center - by.center;
			Vector3 normal = ox < oz ? new Vector3(d.x < 0f ? -1f : 1f, 0f, 0f) : new Vector3(0f, 0f, d.z < 0f ? -1f : 1f);
			Vector3 vx = rx != null ? rx.velocity : Vector3.zero, vy = ry != null ? ry.velocity : Vector3.zero;
			float ix = Dynamic(rx) ? 1f / rx.mass : 0f, iy = Dynamic(ry) ? 1f / ry.mass : 0f;
			float approach = Vector3.Dot(vx - vy, normal);
			float impulse = ix + iy > 0f ? Math.Max(0f, -approach) / (ix + iy) : 0f;
			Vector3 lo = Vector3.Max(bx.min, by.min), hi = Vector3.Min(bx.max, by.max);
			Vector3 point = (lo + hi) * 0.5f;
			Collision[] r =
			{
				Side(x, y, ry, normal * impulse, vy - vx, point, normal),
				Side(y, x, rx, -normal * impulse, vx - vy, point, -normal)
			};
			if (dt > 0f && ox > 0f && oy > 0f && oz > 0f && ix + iy > 0f)
			{
				float depth = Math.Min(ox, oz);
				if (ix > 0f) rx.transform.position += normal * Math.Min(depth * ix / (ix + iy), rx.maxDepenetrationVelocity * dt);
				if (iy > 0f) ry.transform.position -= normal * Math.Min(depth * iy / (ix + iy), ry.maxDepenetrationVelocity * dt);
				if (approach < 0f)
				{
					if (ix > 0f) rx.velocity += normal * (impulse * ix);
					if (iy > 0f) ry.velocity -= normal * (impulse * iy);
				}
			}
			return r;
		}

		static Collision Side(Collider self, Collider other, Rigidbody otherBody, Vector3 impulse, Vector3 relative, Vector3 point, Vector3 normal)
		{
			Transform t = otherBody != null ? otherBody.transform : other.transform;
			return new Collision
			{
				impulse = impulse,
				relativeVelocity = relative,
				rigidbody = otherBody,
				collider = other,
				transform = t,
				gameObject = t.gameObject,
				contacts = new[] { new ContactPoint { point = point, normal = normal, thisCollider = self, otherCollider = other } }
			};
		}
	}
}
