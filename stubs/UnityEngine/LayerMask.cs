// Stand-in for the Unity engine: layer names and masks; each new name gets the next free layer from 8.
using System.Collections.Generic;

namespace UnityEngine;

public struct LayerMask
{
	static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

	public int value;

	public static implicit operator int(LayerMask m) { return m.value; }
	public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }

	public static int NameToLayer(string layerName)
	{
		int i = names.IndexOf(layerName);
		if (i >= 0 && layerName != "") return i;
		if (names.Count >= 32) return -1;
		names.Add(layerName);
		return names.Count - 1;
	}

	public static string LayerToName(int layer) { return layer >= 0 && layer < names.Count ? names[layer] : ""; }

	public static int GetMask(params string[] layerNames)
	{
		int mask = 0;
		foreach (string n in layerNames)
		{
			int l = NameToLayer(n);
			if (l >= 0) mask |= 1 << l;
		}
		return mask;
	}
}
