// Stand-in for the Unity engine: the application (frame rate setting, play state, links, network reachability).
namespace UnityEngine;

public static class Application
{
	public static int targetFrameRate = -1;
	public static bool isPlaying => true;
	public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

	public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
}
