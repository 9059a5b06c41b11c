// Stand-in for the Unity engine: a renderer's state; .material makes this renderer's own copy on first use, as Unity does.
using System;
using UnityEngine.Rendering;

namespace UnityEngine;

public class Renderer : Component
{
	public bool enabled = true;
	public Material sharedMaterial;
	public bool receiveShadows = true;
	public LightProbeUsage lightProbeUsage = LightProbeUsage.BlendProbes;
	[NonSerialized] Material own;

	public Material material
	{
		get
		{
			if (sharedMaterial == null) sharedMaterial = own = new Material();
			if (own != sharedMaterial)
			{
				own = new Material(sharedMaterial);
				own.name = sharedMaterial.name + " (Instance)";
				sharedMaterial = own;
			}
			return own;
		}
		set { sharedMaterial = value; }
	}
}
