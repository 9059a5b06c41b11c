// Stand-in for the Unity engine: a legacy animation playing its clip once in scaled time, sending the clip's events with SendMessage.
using System;

namespace UnityEngine;

public sealed class Animation : Behaviour
{
	public AnimationClip clip;
	public bool playAutomatically = true;
	[NonSerialized] AnimationClip current;
	[NonSerialized] float t;
	[NonSerialized] int next;
	[NonSerialized] int plays;

	public bool Play()
	{
		if (clip == null || !isActiveAndEnabled) return false;
		current = clip;
		t = 0f;
		next = 0;
		plays++;
		return true;
	}

	public void Stop() { current = null; }

	internal override void OnEnabled() { if (playAutomatically) Play(); }
	internal override void OnDisabled() { Stop(); }

	internal override void Tick()
	{
		if (current == null) return;
		int run = plays;
		float nt = t + Time.deltaTime;
		AnimationEvent[] events = current.events;
		while (next < events.Length && events[next].time <= nt)
		{
			AnimationEvent e = events[next++];
			gameObject.SendMessage(e.functionName, e);
			if (run != plays || current == null) return;
		}
		t = nt;
		if (t >= current.length) current = null;
	}
}
