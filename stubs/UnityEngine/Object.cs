// Stand-in for the Unity engine: the base of engine objects (names, Unity's "fake null", Instantiate, Destroy, Find).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		internal readonly int id = ++lastId;
		internal bool destroyed;
		string objName = "";

		public virtual string name { get { return objName; } set { objName = value; } }

		public int GetInstanceID() { return id; }

		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		/// <summary>A destroyed object equals null and is false as a bool, as in Unity.</summary>
		public static bool operator ==(Object a, Object b)
		{
			bool la = Alive(a), lb = Alive(b);
			return la && lb ? ReferenceEquals(a, b) : la == lb;
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return Alive(o); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		internal virtual Object CloneRaw() { return (Object)MemberwiseClone(); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, false, null, null); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Cloner.Clone(original, parent, false, null, null); }
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Cloner.Clone(original, parent, worldPositionStays, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Cloner.Clone(original, null, false, position, rotation); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Cloner.Clone(original, parent, false, position, rotation); }

		/// <summary>Destroyed at the end of this frame, or once t scaled seconds have passed.</summary>
		public static void Destroy(Object obj, float t = 0f) { if (obj) PlayerLoop.ScheduleDestroy(obj, Time.time + t); }
		public static void DestroyImmediate(Object obj) { PlayerLoop.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go) go.transform.root.gameObject.keep = true;
		}

		/// <summary>Host API: makes go's hierarchy a prefab asset, out of the scene; its root is made activeSelf silently.</summary>
		public static void MakeAsset(GameObject go)
		{
			GameObject root = go.transform.root.gameObject;
			root.asset = true;
			root.active = true;
			PlayerLoop.Refresh(root);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			T[] all = FindObjectsOfType<T>();
			return all.Length > 0 ? all[0] : null;
		}

		/// <summary>Scene objects only (never prefab assets).</summary>
		public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object
		{
			List<T> list = new List<T>();
			foreach (GameObject go in PlayerLoop.objects)
			{
				if (go.destroyed || go.transform.root.gameObject.asset || !(includeInactive || go.activeInHierarchy)) continue;
				if (go is T) list.Add(go as T);
				foreach (Component c in go.components)
				{
					if (c is T) list.Add(c as T);
				}
			}
			return list.ToArray();
		}
	}
}
