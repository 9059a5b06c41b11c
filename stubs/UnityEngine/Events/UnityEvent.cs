// Stand-in for the Unity engine: an event and its listeners, called in the order they were added; the listeners are the scene's wiring, so Instantiate's copy calls into the copy.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events;

public delegate void UnityAction();

[Serializable]
public class UnityEvent
{
	[SerializeField] List<UnityAction> calls = new List<UnityAction>();

	public void AddListener(UnityAction call) { calls.Add(call); }

	public void Invoke() { foreach (UnityAction call in calls.ToArray()) call(); }
}
