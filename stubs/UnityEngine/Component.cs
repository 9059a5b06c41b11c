// Stand-in for the Unity engine: the base of everything attached to a GameObject.
namespace UnityEngine;

public class Component : Object
{
	internal GameObject go;

	public GameObject gameObject => go;
	public Transform transform => go.tr;
	public string tag { get => go.tag; set => go.tag = value; }
	public override string name { get => go.name; set => go.name = value; }

	public T GetComponent<T>() => go.GetComponent<T>();
	public T[] GetComponents<T>() => go.GetComponents<T>();
	public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
	public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
	public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
	public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessage(methodName, value, options); }

	/// <summary>Its object became live (active in hierarchy, Awake not deferred) or stopped being so.</summary>
	internal virtual void Activated() { }
	internal virtual void Deactivated() { }
	internal virtual void Destroyed() { }

	/// <summary>Once a frame after LateUpdate while its object is live.</summary>
	internal virtual void Tick() { }
}
