// Stand-in for the Unity engine: a material's named colours (set by name).
using System.Collections.Generic;

namespace UnityEngine;

public sealed class Material : Object
{
	readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

	public Material() { name = "Default-Material"; colors["_Color"] = Color.white; }

	public Material(Material source)
	{
		name = source.name;
		colors = new Dictionary<string, Color>(source.colors);
	}

	public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }

	internal override Object CloneRaw() { return new Material(this); }
}
