// Stand-in for the Unity engine: the base of what coroutines yield.
namespace UnityEngine;

public class YieldInstruction
{
}
