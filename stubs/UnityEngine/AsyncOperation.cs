// Stand-in for the Unity engine: an asynchronous scene load (progress grows 0.05 a frame to 0.9; activation then loads it).
namespace UnityEngine;

public class AsyncOperation : YieldInstruction
{
	internal string scene;
	internal int frames;

	public float progress { get; internal set; }
	public bool isDone { get; internal set; }
	public bool allowSceneActivation = true;
}
