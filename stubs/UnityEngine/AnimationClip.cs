// Stand-in for the Unity engine: an animation clip (its length and its events, kept in time order).
using System.Collections.Generic;

namespace UnityEngine;

public sealed class AnimationClip : Object
{
	public float length = 1f;
	List<AnimationEvent> list = new List<AnimationEvent>();

	public AnimationEvent[] events => list.ToArray();

	public void AddEvent(AnimationEvent evt)
	{
		list.Add(evt);
		list.Sort((a, b) => a.time.CompareTo(b.time));
	}

	internal override Object CloneRaw()
	{
		AnimationClip c = (AnimationClip)base.CloneRaw();
		c.list = new List<AnimationEvent>(list);
		return c;
	}
}
