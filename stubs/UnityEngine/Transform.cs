// Stand-in for the Unity engine: position, rotation and scale in a parent/children hierarchy.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public class Transform : Component
{
	internal Vector3 lp;
	internal Quaternion lr = Quaternion.identity;
	internal Vector3 ls = Vector3.one;
	[NonSerialized] internal Transform par;
	[NonSerialized] internal readonly List<Transform> kids = new List<Transform>();

	internal Transform() { }

	public Vector3 localPosition { get => lp; set => lp = value; }
	public Quaternion localRotation { get => lr; set => lr = value.normalized; }
	public Vector3 localScale { get => ls; set => ls = value; }
	public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }
	public Vector3 position { get => par == null ? lp : par.TransformPoint(lp); set => lp = par == null ? value : par.InverseTransformPoint(value); }
	public Quaternion rotation { get => par == null ? lr : par.rotation * lr; set => lr = (par == null ? value : Quaternion.Inverse(par.rotation) * value).normalized; }
	public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
	public Vector3 lossyScale => par == null ? ls : Vector3.Scale(par.lossyScale, ls);
	public Vector3 forward => rotation * Vector3.forward;
	public Vector3 up => rotation * Vector3.up;
	public Vector3 right => rotation * Vector3.right;
	public Transform parent { get => par; set => SetParent(value, true); }
	public Transform root => par == null ? this : par.root;
	public int childCount => kids.Count;
	public Transform GetChild(int index) => kids[index];

	public Vector3 TransformPoint(Vector3 p)
	{
		p = lp + lr * Vector3.Scale(ls, p);
		return par == null ? p : par.TransformPoint(p);
	}

	public Vector3 InverseTransformPoint(Vector3 p)
	{
		if (par != null) p = par.InverseTransformPoint(p);
		return Vector3.Scale(Inv(ls), Quaternion.Inverse(lr) * (p - lp));
	}

	static Vector3 Inv(Vector3 s) => new Vector3(s.x != 0f ? 1f / s.x : 0f, s.y != 0f ? 1f / s.y : 0f, s.z != 0f ? 1f / s.z : 0f);

	/// <summary>
	/// Unity refuses a new parent that is this transform or one of its descendants; this stub has
	/// no such check, so such a call would link the hierarchy into a cycle.
	/// </summary>
	public void SetParent(Transform p, bool worldPositionStays)
	{
		if (!p) p = null;
		if (ReferenceEquals(p, par)) return;
		Vector3 pos = position, scale = lossyScale;
		Quaternion rot = rotation;
		par?.kids.Remove(this);
		par = p;
		p?.kids.Add(this);
		if (worldPositionStays)
		{
			position = pos;
			rotation = rot;
			ls = p == null ? scale : Vector3.Scale(scale, Inv(p.lossyScale));
		}
		PlayerLoop.Refresh(go);
	}

	public Transform Find(string path)
	{
		Transform t = this;
		foreach (string part in path.Split('/'))
		{
			t = t.kids.Find(k => k.name == part);
			if (t == null) return null;
		}
		return t;
	}
}
