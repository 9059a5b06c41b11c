// Stand-in for the Unity engine: simulated time, advanced only by PlayerLoop.Frame (never the wall clock).
namespace UnityEngine;

public static class Time
{
	public static float fixedDeltaTime = 0.02f;
	public static float timeScale = 1f;
	public static float deltaTime { get; internal set; }
	public static float unscaledDeltaTime { get; internal set; }
	public static float time { get; internal set; }
	public static float realtimeSinceStartup { get; internal set; }
	public static int frameCount { get; internal set; }

	internal static void Reset()
	{
		deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = 0f;
		frameCount = 0;
		fixedDeltaTime = 0.02f;
		timeScale = 1f;
	}
}
