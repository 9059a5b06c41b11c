// Stand-in for the Unity engine: the base of engine objects (names, Unity's "fake null", Instantiate, Destroy, Find).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
	static int lastId;
	internal readonly int id = ++lastId;
	internal bool destroyed;
	string objName = "";

	public virtual string name { get => objName; set => objName = value; }

	/// <summary>A destroyed object equals null and is false as a bool, as in Unity.</summary>
	public static bool operator ==(Object a, Object b) => a ? b && ReferenceEquals(a, b) : !b;
	public static bool operator !=(Object a, Object b) => !(a == b);
	public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
	public override bool Equals(object o) => ReferenceEquals(this, o);
	public override int GetHashCode() => id;
	public override string ToString() => name + " (" + GetType().FullName + ")";

	internal virtual Object CloneRaw() => (Object)MemberwiseClone();

	public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, false, null, null);
	public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays = false) where T : Object => (T)Cloner.Clone(original, parent, worldPositionStays, null, null);
	public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent = null) where T : Object => (T)Cloner.Clone(original, parent, false, position, rotation);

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
		root.asset = root.active = true;
		PlayerLoop.Refresh(root);
	}

	public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

	public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object
	{
		List<T> list = new List<T>();
		foreach (GameObject go in PlayerLoop.objects)
		{
			if (go.destroyed || go.transform.root.gameObject.asset || !(includeInactive || go.activeInHierarchy)) continue;
			list.AddRange(new Object[] { go }.Concat(go.components).OfType<T>());
		}
		return list.ToArray();
	}
}
