using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pool of prefab copies by resource name: Get reuses an inactive pooled copy or instantiates the
/// resource; PushBackPool deactivates a copy and keeps it under this object.
/// </summary>
public class PrefabGame : SingletonMono<PrefabGame>
{
	public Color color_die = new Color(0.15f, 0.15f, 0.15f, 1f);

	private readonly Dictionary<string, List<GameObject>> pool = new Dictionary<string, List<GameObject>>();

	public static T Get<T>(string name, Transform parent = null) where T : Component
	{
		PrefabGame self = Instance;
		GameObject go = null;
		List<GameObject> list;
		if (self.pool.TryGetValue(name, out list))
		{
			while (go == null && list.Count > 0)
			{
				go = list[list.Count - 1];
				list.RemoveAt(list.Count - 1);
				if (go.activeSelf)
				{
					go = null;
				}
			}
		}
		if (go == null)
		{
			go = Object.Instantiate(Resources.Load(name)) as GameObject;
			go.name = name;
		}
		go.transform.SetParent(parent, false);
		go.SetActive(true);
		return go.GetComponent<T>();
	}

	public static void PushBackPool(GameObject go, string name)
	{
		go.SetActive(false);
		PrefabGame self = Instance;
		go.transform.SetParent(self.transform, false);
		List<GameObject> list;
		if (!self.pool.TryGetValue(name, out list))
		{
			list = new List<GameObject>();
			self.pool[name] = list;
		}
		if (!list.Contains(go))
		{
			list.Add(go);
		}
	}
}
