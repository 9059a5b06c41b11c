// Stand-in for the Unity engine: script components, with message methods found by name (private ones too), coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		[NonSerialized] internal bool awoken;
		[NonSerialized] internal bool started;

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

		/// <summary>Runs until its first yield now; then resumes in the frame's coroutine phase. Stops when the object is deactivated or destroyed.</summary>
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

		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine co in PlayerLoop.coroutines)
			{
				if (co.owner == this && co.root == routine) co.done = true;
			}
		}

		public void StopAllCoroutines() { PlayerLoop.StopCoroutines(this); }

		/// <summary>Calls the method named after time scaled seconds (in the frame's Invoke phase).</summary>
		public void Invoke(string methodName, float time) { PlayerLoop.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { PlayerLoop.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { PlayerLoop.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { PlayerLoop.CancelInvoke(this, methodName); }
		public bool IsInvoking(string methodName) { return PlayerLoop.IsInvoking(this, methodName); }

		/// <summary>Calls the instance method named on mb (the most derived, any access, none or one parameter); false when there is none.</summary>
		internal static bool Call(MonoBehaviour mb, string method, object arg)
		{
			MethodInfo m = Find(mb.GetType(), method, arg);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			try
			{
				m.Invoke(mb, ps.Length == 0 ? null : new object[] { Argument(ps[0].ParameterType, arg) });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
			return true;
		}

		static MethodInfo Find(Type type, string name, object arg)
		{
			string key = type.FullName + ":" + name + ":" + (arg == null ? "" : arg.GetType().Name);
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo loose = null;
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethod) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 1 && arg != null && ps[0].ParameterType.IsInstanceOfType(arg)) { found = m; break; }
					if (ps.Length == 0 && arg == null) { found = m; break; }
					if (ps.Length <= 1 && loose == null) loose = m;
				}
				found = found ?? loose;
			}
			methods[key] = found;
			return found;
		}

		static object Argument(Type p, object arg)
		{
			if (arg != null && p.IsInstanceOfType(arg)) return arg;
			AnimationEvent e = arg as AnimationEvent;
			if (e != null)
			{
				if (p == typeof(string)) return e.stringParameter;
				if (p == typeof(float)) return e.floatParameter;
				if (p == typeof(int)) return e.intParameter;
				if (typeof(Object).IsAssignableFrom(p)) return e.objectReferenceParameter;
			}
			return p.IsValueType ? Activator.CreateInstance(p) : null;
		}
	}
}
