// Stand-in for the Unity engine: an animator's parameters (no state machine here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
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
		public void SetInteger(string name, int value) { SetInteger(StringToHash(name), value); }
		public int GetInteger(int id) { return Get<int>(id); }
		public int GetInteger(string name) { return GetInteger(StringToHash(name)); }
		public void SetFloat(int id, float value) { values[id] = value; }
		public void SetFloat(string name, float value) { SetFloat(StringToHash(name), value); }
		public float GetFloat(int id) { return Get<float>(id); }
		public float GetFloat(string name) { return GetFloat(StringToHash(name)); }
		public void SetBool(int id, bool value) { values[id] = value; }
		public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }
		public bool GetBool(int id) { return Get<bool>(id); }
		public bool GetBool(string name) { return GetBool(StringToHash(name)); }
		public void SetTrigger(int id) { values[id] = true; }
		public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }
		public void ResetTrigger(int id) { values[id] = false; }
		public void ResetTrigger(string name) { ResetTrigger(StringToHash(name)); }

		T Get<T>(int id)
		{
			object v;
			return values.TryGetValue(id, out v) && v is T ? (T)v : default(T);
		}
	}
}
