// Stand-in for the Unity engine: a coroutine wait until this frame's coroutine phase (after LateUpdate), or the next frame's when yielded there.
namespace UnityEngine;

public sealed class WaitForEndOfFrame : YieldInstruction
{
}
