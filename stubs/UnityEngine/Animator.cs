// Stand-in for the Unity engine: an animator's parameters (no state machine here).
using System;
using System.Collections.Generic;

namespace UnityEngine;

public sealed class Animator : Behaviour
{
	[NonSerialized] readonly Dictionary<int, object> values = new Dictionary<int, object>();

	public static int StringToHash(string name)
	{
		uint h = 2166136261;
		foreach (char c in name) h = (h ^ c) * 16777619;
		return (int)h;
	}

	public void SetInteger(int id, int value) { values[id] = value; }
	public void SetTrigger(int id) { values[id] = true; }
}
