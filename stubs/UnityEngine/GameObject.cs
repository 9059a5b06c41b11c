// Stand-in for the Unity engine: the scene object holding components, with activation and component lookup.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public sealed class GameObject : Object
{
	internal readonly List<Component> components = new List<Component>();
	internal Transform tr;
	internal bool active = true;
	internal bool wasActive;
	internal bool pending;
	internal bool asset;
	internal bool keep;

	public string tag = "Untagged";
	public int layer;
	public bool isStatic;

	/// <summary>Host API: counter value stamped each time this object became active in hierarchy.</summary>
	public int activationOrder { get; internal set; }

	public GameObject(string name) : this(name, true) { }

	internal GameObject(string name, bool register)
	{
		this.name = name;
		tr = new Transform();
		tr.go = this;
		components.Add(tr);
		PlayerLoop.objects.Add(this);
		if (register) PlayerLoop.Refresh(this);
	}

	public GameObject gameObject => this;
	public Transform transform => tr;
	public bool activeSelf => active;
	public bool activeInHierarchy => active && !destroyed && (tr.par == null ? !asset : tr.par.go.activeInHierarchy);
	internal bool ActiveChain => active && (tr.par == null || tr.par.go.ActiveChain);

	/// <summary>Activated and past any deferred Awake.</summary>
	internal bool Live => wasActive && !pending && !destroyed;

	public void SetActive(bool value)
	{
		if (active == value) return;
		active = value;
		PlayerLoop.Refresh(this);
	}

	public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

	public Component AddComponent(Type t)
	{
		if (t == typeof(RectTransform)) return ToRect();
		Component c = (Component)Activator.CreateInstance(t, true);
		Attach(c);
		return c;
	}

	internal void Attach(Component c)
	{
		c.go = this;
		components.Add(c);
		if (wasActive && PlayerLoop.deferDepth > 0) PlayerLoop.Defer(this);
		else if (Live) c.Activated();
	}

	RectTransform ToRect()
	{
		if (tr is RectTransform) return (RectTransform)tr;
		RectTransform rt = new RectTransform();
		rt.go = this;
		rt.lp = tr.lp;
		rt.lr = tr.lr;
		rt.ls = tr.ls;
		rt.par = tr.par;
		if (rt.par != null) rt.par.kids[rt.par.kids.IndexOf(tr)] = rt;
		foreach (Transform k in tr.kids)
		{
			k.par = rt;
			rt.kids.Add(k);
		}
		tr.destroyed = true;
		components[0] = rt;
		tr = rt;
		return rt;
	}

	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
	public T[] GetComponents<T>() => components.OfType<T>().ToArray();
	public T GetComponentInChildren<T>(bool includeInactive = false) => Tree(includeInactive).OfType<T>().FirstOrDefault();
	public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Tree(includeInactive).OfType<T>().ToArray();

	/// <summary>Components depth first, skipping inactive objects unless asked (a prefab asset counts as active).</summary>
	IEnumerable<Component> Tree(bool includeInactive)
	{
		if (!includeInactive && !ActiveChain) yield break;
		foreach (Component c in components) yield return c;
		foreach (Transform k in tr.kids.ToArray())
		{
			foreach (Component c in k.go.Tree(includeInactive)) yield return c;
		}
	}

	/// <summary>
	/// In this stub, inactive objects are searched too; Unity's GetComponentInParent, when not
	/// asked to include inactive objects, returns only components on active GameObjects.
	/// </summary>
	public T GetComponentInParent<T>()
	{
		for (Transform t = tr; t != null; t = t.par)
		{
			T c = t.go.GetComponent<T>();
			if (c != null) return c;
		}
		return default(T);
	}

	public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
	{
		if (!activeInHierarchy) return;
		bool found = false;
		foreach (Component c in components.ToArray())
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !mb.destroyed) found |= MonoBehaviour.Call(mb, methodName, value);
		}
		if (!found && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
	}
}
