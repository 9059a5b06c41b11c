// Stand-in for the Unity engine: an audio clip (a name and a length; no samples).
namespace UnityEngine;

public sealed class AudioClip : Object
{
	public float length = 1f;
}
