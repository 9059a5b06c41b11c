// Stand-in for the Unity engine: a component that can be enabled and disabled.
using System;

namespace UnityEngine;

public class Behaviour : Component
{
	bool on = true;
	[NonSerialized] internal bool live;

	public bool enabled
	{
		get => on;
		set
		{
			if (on == value) return;
			on = value;
			if (go == null || !go.Live) return;
			if (value) Activated();
			else Deactivated();
		}
	}

	public bool isActiveAndEnabled => on && go != null && go.activeInHierarchy;

	internal override void Activated()
	{
		if (!on || live || !go.Live) return;
		live = true;
		OnEnabled();
	}

	internal override void Deactivated()
	{
		if (!live) return;
		live = false;
		OnDisabled();
	}

	internal virtual void OnEnabled() { }
	internal virtual void OnDisabled() { }
}
