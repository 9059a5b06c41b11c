// Stand-in for the Unity engine: layer names; each new name gets the next free layer from 8.
using System.Collections.Generic;

namespace UnityEngine;

public struct LayerMask
{
	static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

	public static int NameToLayer(string layerName)
	{
		int i = names.IndexOf(layerName);
		if (i >= 0 && layerName != "") return i;
		if (names.Count >= 32) return -1;
		names.Add(layerName);
		return names.Count - 1;
	}
}
