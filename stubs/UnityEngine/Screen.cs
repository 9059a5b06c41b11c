// Stand-in for the Unity engine: the screen size in pixels (a portrait phone).
namespace UnityEngine;

public static class Screen
{
	public static int width = 1080;
	public static int height = 1920;
}
