// Stand-in for the Unity engine: an animation event (a time and the method it calls).
namespace UnityEngine;

public sealed class AnimationEvent
{
	public float time;
	public string functionName;
	public string stringParameter;
	public float floatParameter;
	public int intParameter;
}
