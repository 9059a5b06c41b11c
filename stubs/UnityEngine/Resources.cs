// Stand-in for the Unity engine: Resources as a registry of assets the host fills; an AudioClip no one registered is a blank placeholder.
using System.Collections.Generic;

namespace UnityEngine;

public static class Resources
{
	static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
	static readonly Dictionary<string, AudioClip> blanks = new Dictionary<string, AudioClip>();

	/// <summary>Host API: registers an asset under path; a GameObject becomes a prefab asset (see Object.MakeAsset).</summary>
	public static void Register(string path, Object asset)
	{
		if (asset is GameObject) Object.MakeAsset((GameObject)asset);
		assets[path] = asset;
	}

	public static Object Load(string path)
	{
		Object a;
		return assets.TryGetValue(path, out a) ? a : null;
	}

	public static T Load<T>(string path) where T : Object
	{
		T r = As<T>(Load(path));
		if (r != null || typeof(T) != typeof(AudioClip)) return r;
		AudioClip blank;
		if (!blanks.TryGetValue(path, out blank))
		{
			blank = new AudioClip { name = path.Substring(path.LastIndexOf('/') + 1) };
			blanks[path] = blank;
		}
		return blank as T;
	}

	/// <summary>Every asset under the folder path ("" for all) that is, or has on its root, a T.</summary>
	public static T[] LoadAll<T>(string path) where T : Object
	{
		List<T> list = new List<T>();
		foreach (KeyValuePair<string, Object> p in assets)
		{
			if (path != "" && p.Key != path && !p.Key.StartsWith(path.TrimEnd('/') + "/")) continue;
			T r = As<T>(p.Value);
			if (r != null) list.Add(r);
		}
		return list.ToArray();
	}

	static T As<T>(Object a) where T : Object
	{
		GameObject go = a as GameObject;
		return a as T ?? (go != null && typeof(Component).IsAssignableFrom(typeof(T)) ? go.GetComponent<T>() : null);
	}
}
