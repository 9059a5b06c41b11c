// Stand-in for the Unity engine: a coroutine wait in scaled seconds.
namespace UnityEngine;

public sealed class WaitForSeconds : YieldInstruction
{
	internal readonly float seconds;

	public WaitForSeconds(float seconds) { this.seconds = seconds; }
}
