// Stand-in for the Unity engine: script components; message methods are found by name (private ones too), plus coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public class MonoBehaviour : Behaviour
{
	static readonly Dictionary<(Type, string, Type), (MethodInfo m, Type p)> methods = new Dictionary<(Type, string, Type), (MethodInfo, Type)>();
	[NonSerialized] internal bool awoken, started;

	internal override void Activated()
	{
		if (!awoken)
		{
			awoken = true;
			Call(this, "Awake", null);
			if (!go.Live) return;
		}
		base.Activated();
	}

	internal override void OnEnabled() { Call(this, "OnEnable", null); }
	internal override void OnDisabled() { Call(this, "OnDisable", null); }
	internal override void Destroyed() { if (awoken) Call(this, "OnDestroy", null); }

	/// <summary>Runs to its first yield now, then in the frame's coroutine phase; stops when the object is deactivated or destroyed.</summary>
	public Coroutine StartCoroutine(IEnumerator routine)
	{
		if (!go.activeInHierarchy)
		{
			Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
			return null;
		}
		Coroutine co = new Coroutine(this, routine);
		PlayerLoop.coroutines.Add(co);
		co.Step();
		return co;
	}


	/// <summary>Calls the method named after time scaled seconds, in the frame's Invoke phase.</summary>
	public void Invoke(string methodName, float time) { PlayerLoop.timers.Add((this, methodName, Time.time + time)); }

	/// <summary>Calls mb's instance method of that name (most derived, any access, none or one parameter); false when it has none.</summary>
	internal static bool Call(MonoBehaviour mb, string method, object arg)
	{
		var key = (mb.GetType(), method, arg?.GetType());
		if (!methods.TryGetValue(key, out var found)) methods[key] = found = Find(key.Item1, method, arg);
		if (found.m == null) return false;
		try
		{
			found.m.Invoke(mb, found.p == null ? null : new[] { Argument(found.p, arg) });
		}
		catch (TargetInvocationException e)
		{
			Debug.LogException(e.InnerException ?? e);
		}
		return true;
	}

	static (MethodInfo m, Type p) Find(Type type, string name, object arg)
	{
		MethodInfo found = null;
		for (Type t = type; t != null && found == null && t != typeof(MonoBehaviour); t = t.BaseType)
		{
			foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (m.Name != name || ps.Length > 1) continue;
				bool exact = ps.Length == 0 ? arg == null : ps[0].ParameterType.IsInstanceOfType(arg);
				if (found == null || exact) found = m;
				if (exact) break;
			}
		}
		ParameterInfo[] fp = found?.GetParameters();
		return (found, fp != null && fp.Length == 1 ? fp[0].ParameterType : null);
	}

	static object Argument(Type p, object arg)
	{
		AnimationEvent e = arg as AnimationEvent;
		if (p.IsInstanceOfType(arg)) return arg;
		if (e != null && p == typeof(string)) return e.stringParameter;
		if (e != null && p == typeof(float)) return e.floatParameter;
		if (e != null && p == typeof(int)) return e.intParameter;
		return p.IsValueType ? Activator.CreateInstance(p) : null;
	}
}
