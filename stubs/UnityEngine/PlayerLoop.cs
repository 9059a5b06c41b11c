// Stand-in for the Unity engine: the player loop the host steps (frames of 1/60 s), with the engine's object, coroutine, Invoke and destroy bookkeeping.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public static class PlayerLoop
{
	internal static readonly List<GameObject> objects = new List<GameObject>();
	internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
	internal static readonly List<(MonoBehaviour mb, string method, float at)> timers = new List<(MonoBehaviour, string, float)>();
	static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
	static readonly List<GameObject> deferred = new List<GameObject>();
	internal static int deferDepth;
	internal static bool inCoroutinePhase, running;
	static int activations;
	static double fixedTime;

	/// <summary>One frame: scene load, Start, Update, fixed steps (FixedUpdate, physics), LateUpdate, engine parts, coroutines, Invoke, delayed Destroy.</summary>
	public static void Frame()
	{
		running = true;
		Time.unscaledDeltaTime = 1f / 60f;
		Time.deltaTime = Time.unscaledDeltaTime * Time.timeScale;
		Time.time += Time.deltaTime;
		Time.realtimeSinceStartup += Time.unscaledDeltaTime;
		Input.BeginFrame();
		SceneManager.Process();
		Reap();
		for (List<MonoBehaviour> todo; (todo = Live().FindAll(mb => !mb.started)).Count > 0;)
		{
			foreach (MonoBehaviour mb in todo)
			{
				if (mb.started || !mb.live) continue;
				mb.started = true;
				MonoBehaviour.Call(mb, "Start", null);
			}
		}
		Message("Update");
		float frameDelta = Time.deltaTime;
		for (fixedTime += frameDelta; Time.fixedDeltaTime > 0f && fixedTime >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime)
		{
			Time.deltaTime = Time.fixedDeltaTime;
			Message("FixedUpdate");
			Physics.Step(Time.fixedDeltaTime);
		}
		Time.deltaTime = frameDelta;
		Message("LateUpdate");
		foreach (Component c in objects.ToArray().SelectMany(go => go.components.ToArray())) if (!c.destroyed && c.go.Live) c.Tick();
		inCoroutinePhase = true;
		foreach (Coroutine co in coroutines.ToArray()) if (co.Ready) co.Step();
		coroutines.RemoveAll(c => c.done);
		inCoroutinePhase = false;
		foreach (var t in timers.ToArray()) if (Due(t.at) && timers.Remove(t)) MonoBehaviour.Call(t.mb, t.method, null);
		Reap();
		Input.EndFrame();
		Time.frameCount++;
		running = false;
	}

	/// <summary>Due destroys; also run before Start, so an object destroying itself in Awake never starts.</summary>
	static void Reap()
	{
		foreach (var d in doomed.ToArray()) if (Due(d.at) && doomed.Remove(d)) DestroyNow(d.obj);
	}

	/// <summary>Time has reached at (less a hair for float sums of 1/60).</summary>
	internal static bool Due(float at) => Time.time >= at - 1E-04f;

	public static void Run(float seconds)
	{
		for (int i = (int)Math.Round(seconds * 60.0); i > 0; i--) Frame();
	}

	/// <summary>Tests: destroys every scene object (DontDestroyOnLoad ones too; prefab assets stay) and resets time, input and pending loads.</summary>
	public static void Reset()
	{
		foreach (GameObject go in objects.ToArray()) if (go.tr.par == null && !go.asset) DestroyNow(go);
		coroutines.Clear();
		timers.Clear();
		doomed.Clear();
		deferred.Clear();
		deferDepth = 0;
		fixedTime = 0;
		running = false;
		Time.Reset();
		Input.Reset();
		SceneManager.Reset();
		Physics.Reset();
	}

	static List<MonoBehaviour> Live() => objects.Where(go => go.Live).SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(mb => mb.live).ToList();

	static void Message(string method)
	{
		foreach (MonoBehaviour mb in Live()) if (mb.live && mb.started && !mb.destroyed) MonoBehaviour.Call(mb, method, null);
	}

	/// <summary>Brings go's subtree in line with activeInHierarchy: stamps and Awake/OnEnable (deferred during a build), or OnDisable and coroutines stopped.</summary>
	internal static void Refresh(GameObject go)
	{
		if (go.destroyed) return;
		bool now = go.activeInHierarchy;
		if (now != go.wasActive)
		{
			go.wasActive = now;
			if (now) go.activationOrder = ++activations;
			if (now && deferDepth > 0) Defer(go);
			else if (now) Activate(go);
			else
			{
				go.pending = false;
				foreach (Component c in go.components.ToArray()) c.Deactivated();
				coroutines.ForEach(c => c.done |= c.owner.go == go);
			}
		}
		foreach (Transform k in go.tr.kids.ToArray()) Refresh(k.go);
	}

	static void Activate(GameObject go)
	{
		foreach (Component c in go.components.ToArray()) if (go.Live && !c.destroyed) c.Activated();
	}

	internal static void Defer(GameObject go)
	{
		if (!go.pending) deferred.Add(go);
		go.pending = true;
	}

	internal static void BeginDefer() { deferDepth++; }

	/// <summary>Ends a build; at the outermost, Awake/OnEnable run on the objects it made active, in creation order.</summary>
	internal static void EndDefer()
	{
		if (--deferDepth > 0) return;
		while (deferred.Count > 0)
		{
			GameObject[] list = deferred.ToArray();
			deferred.Clear();
			foreach (GameObject go in list)
			{
				if (!go.pending) continue;
				go.pending = false;
				if (go.wasActive && !go.destroyed) Activate(go);
			}
		}
	}

	internal static void ScheduleDestroy(Object obj, float at) { doomed.Add((obj, at)); }

	/// <summary>Destroys now: OnDisable, then OnDestroy; a GameObject takes its children with it.</summary>
	internal static void DestroyNow(Object obj)
	{
		Component comp = obj as Component;
		if (!obj) return;
		if (obj is GameObject || comp is Transform)
		{
			DestroyObject(obj as GameObject ?? comp.go);
			return;
		}
		obj.destroyed = true;
		if (comp == null) return;
		if (comp.go.Live) comp.Deactivated();
		comp.Destroyed();
		Forget(comp);
		comp.go.components.Remove(comp);
	}

	static void DestroyObject(GameObject go)
	{
		foreach (Transform k in go.tr.kids.ToArray()) DestroyObject(k.go);
		Component[] comps = go.components.ToArray();
		if (go.Live) foreach (Component c in comps) c.Deactivated();
		foreach (Component c in comps) c.Destroyed();
		foreach (Component c in comps) Forget(c);
		go.destroyed = true;
		go.pending = false;
		go.tr.par?.kids.Remove(go.tr);
		objects.Remove(go);
	}

	static void Forget(Component c)
	{
		c.destroyed = true;
		MonoBehaviour mb = c as MonoBehaviour;
		if (mb == null) return;
		coroutines.ForEach(co => co.done |= co.owner == mb);
		timers.RemoveAll(t => t.mb == mb);
	}
}
