// Stand-in for the Unity engine: a material's named colours ("_Color" is .color).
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

	public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }

	public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }

	public Color GetColor(string propertyName)
	{
		Color c;
		return colors.TryGetValue(propertyName, out c) ? c : Color.black;
	}

	internal override Object CloneRaw() { return new Material(this); }
}
