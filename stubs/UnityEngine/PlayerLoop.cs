// Stand-in for the Unity engine: the player loop the host steps (frames of 1/60 s), with the engine's object, coroutine, Invoke and destroy bookkeeping.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		sealed class Timer
		{
			public MonoBehaviour mb;
			public string method;
			public float at;
			public float repeat;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Timer> timers = new List<Timer>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static readonly List<GameObject> deferred = new List<GameObject>();
		internal static int deferDepth;
		internal static bool inCoroutinePhase;
		static int activations;
		static double fixedTime;

		/// <summary>One frame: scene load, Start, Update, fixed steps (FixedUpdate + physics), LateUpdate, coroutines, Invoke, delayed Destroy.</summary>
		public static void Frame()
		{
			Time.unscaledDeltaTime = 1f / 60f;
			Time.deltaTime = Time.unscaledDeltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.unscaledTime += Time.unscaledDeltaTime;
			Time.realtimeSinceStartup += Time.unscaledDeltaTime;
			Input.BeginFrame();
			SceneManager.Process();
			StartPhase();
			Message("Update");
			fixedTime += Time.deltaTime;
			float frameDelta = Time.deltaTime;
			for (int n = 0; Time.fixedDeltaTime > 0f && fixedTime >= Time.fixedDeltaTime && n < 100; n++)
			{
				fixedTime -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Message("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
			}
			Time.deltaTime = frameDelta;
			Message("LateUpdate");
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.Live) continue;
				foreach (Component c in go.components.ToArray())
				{
					if (!c.destroyed && go.Live) c.Tick();
				}
			}
			inCoroutinePhase = true;
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.Ready) co.Step();
			}
			coroutines.RemoveAll(c => c.done);
			inCoroutinePhase = false;
			foreach (Timer t in timers.ToArray())
			{
				if (t.mb.destroyed) timers.Remove(t);
				else if (Time.time >= t.at && timers.Contains(t))
				{
					if (t.repeat > 0f) t.at += t.repeat;
					else timers.Remove(t);
					MonoBehaviour.Call(t.mb, t.method, null);
				}
			}
			foreach (KeyValuePair<Object, float> d in doomed.ToArray())
			{
				if (d.Value <= Time.time)
				{
					doomed.Remove(d);
					DestroyNow(d.Key);
				}
			}
			Input.EndFrame();
			Time.frameCount++;
		}

		/// <summary>Runs round(seconds * 60) frames.</summary>
		public static void Run(float seconds)
		{
			int n = (int)Math.Round(seconds * 60.0);
			for (int i = 0; i < n; i++) Frame();
		}

		/// <summary>Tests: destroys every scene object (DontDestroyOnLoad too; prefab assets stay) and resets time, input and pending loads.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.tr.par == null && !go.asset) DestroyNow(go);
			}
			coroutines.Clear();
			timers.Clear();
			doomed.Clear();
			deferred.Clear();
			deferDepth = 0;
			fixedTime = 0;
			Time.Reset();
			Input.Reset();
			SceneManager.Reset();
			Physics.Reset();
		}

		static List<MonoBehaviour> Live()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects)
			{
				if (!go.Live) continue;
				foreach (Component c in go.components)
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb.live) list.Add(mb);
				}
			}
			return list;
		}

		static void StartPhase()
		{
			while (true)
			{
				List<MonoBehaviour> todo = Live().FindAll(mb => !mb.started);
				if (todo.Count == 0) return;
				foreach (MonoBehaviour mb in todo)
				{
					if (mb.started || !mb.live) continue;
					mb.started = true;
					MonoBehaviour.Call(mb, "Start", null);
				}
			}
		}

		static void Message(string method)
		{
			foreach (MonoBehaviour mb in Live())
			{
				if (mb.live && mb.started && !mb.destroyed) MonoBehaviour.Call(mb, method, null);
			}
		}

		/// <summary>Brings go's subtree in line with activeInHierarchy: stamps, Awake/OnEnable (deferred while building), or OnDisable and coroutine stop.</summary>
		internal static void Refresh(GameObject go)
		{
			if (go.destroyed) return;
			bool now = go.activeInHierarchy;
			if (now != go.wasActive)
			{
				go.wasActive = now;
				if (now)
				{
					go.activationOrder = ++activations;
					if (deferDepth > 0) Defer(go);
					else Activate(go);
				}
				else
				{
					go.pending = false;
					foreach (Component c in go.components.ToArray()) c.Deactivated();
					foreach (Coroutine co in coroutines)
					{
						if (co.owner.go == go) co.done = true;
					}
				}
			}
			foreach (Transform k in go.tr.kids.ToArray()) Refresh(k.go);
		}

		static void Activate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (!go.Live) return;
				if (!c.destroyed) c.Activated();
			}
		}

		internal static void Defer(GameObject go)
		{
			if (go.pending) return;
			go.pending = true;
			deferred.Add(go);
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

		internal static void StopCoroutines(MonoBehaviour mb)
		{
			foreach (Coroutine co in coroutines)
			{
				if (co.owner == mb) co.done = true;
			}
		}

		internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
		{
			timers.Add(new Timer { mb = mb, method = method, at = Time.time + time, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour mb, string method)
		{
			timers.RemoveAll(t => t.mb == mb && (method == null || t.method == method));
		}

		internal static bool IsInvoking(MonoBehaviour mb, string method)
		{
			return timers.Exists(t => t.mb == mb && t.method == method);
		}

		internal static void ScheduleDestroy(Object obj, float at) { doomed.Add(new KeyValuePair<Object, float>(obj, at)); }

		/// <summary>Destroys now: OnDisable, then OnDestroy; a GameObject takes its children with it.</summary>
		internal static void DestroyNow(Object obj)
		{
			if (!obj) return;
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			if (go != null) DestroyObject(go);
			else if (comp is Transform) DestroyObject(comp.go);
			else if (comp != null)
			{
				if (comp.go.Live) comp.Deactivated();
				comp.Destroyed();
				Forget(comp);
				comp.go.components.Remove(comp);
			}
			else obj.destroyed = true;
		}

		static void DestroyObject(GameObject go)
		{
			if (go.destroyed) return;
			foreach (Transform k in go.tr.kids.ToArray()) DestroyObject(k.go);
			Component[] comps = go.components.ToArray();
			if (go.Live)
			{
				foreach (Component c in comps) c.Deactivated();
			}
			foreach (Component c in comps) c.Destroyed();
			foreach (Component c in comps) Forget(c);
			go.destroyed = true;
			go.pending = false;
			if (go.tr.par != null) go.tr.par.kids.Remove(go.tr);
			objects.Remove(go);
		}

		static void Forget(Component c)
		{
			c.destroyed = true;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			StopCoroutines(mb);
			CancelInvoke(mb, null);
		}
	}
}
