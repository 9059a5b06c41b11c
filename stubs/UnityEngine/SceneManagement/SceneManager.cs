// Stand-in for the Unity engine: scenes as builders the host registers by name; a load (at the start of the next frame) destroys every object not kept by DontDestroyOnLoad, then builds with Awake deferred.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement;

public static class SceneManager
{
	static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
	static string pendingLoad;
	static AsyncOperation pendingAsync;

	/// <summary>Host API: the builder that makes the scene's objects.</summary>
	public static void Register(string name, Action build) { builders[name] = build; }

	public static void LoadScene(string sceneName) { pendingLoad = sceneName; }

	public static AsyncOperation LoadSceneAsync(string sceneName)
	{
		pendingAsync = new AsyncOperation { scene = sceneName };
		return pendingAsync;
	}

	internal static void Reset()
	{
		pendingLoad = null;
		pendingAsync = null;
	}

	internal static void Process()
	{
		AsyncOperation op = pendingAsync;
		if (op != null)
		{
			if (op.progress >= 0.9f && op.allowSceneActivation)
			{
				pendingAsync = null;
				Load(op.scene);
				op.progress = 1f;
				op.isDone = true;
			}
			else if (op.progress < 0.9f)
			{
				op.progress = Math.Min(0.9f, ++op.frames / 20f);
			}
		}
		if (pendingLoad != null)
		{
			string name = pendingLoad;
			pendingLoad = null;
			Load(name);
		}
	}

	static void Load(string name)
	{
		Action build;
		if (!builders.TryGetValue(name, out build))
		{
			Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered.");
			return;
		}
		foreach (GameObject go in PlayerLoop.objects.ToArray())
		{
			if (go.transform.parent == null && !go.keep && !go.asset) PlayerLoop.DestroyNow(go);
		}
		PlayerLoop.BeginDefer();
		try
		{
			build();
		}
		finally
		{
			PlayerLoop.EndDefer();
		}
	}
}
