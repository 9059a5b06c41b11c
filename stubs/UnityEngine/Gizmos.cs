// Stand-in for the Unity engine: editor gizmo drawing (no-ops here).
namespace UnityEngine;

public static class Gizmos
{
	public static Color color;
	public static void DrawLine(Vector3 from, Vector3 to) { }
	public static void DrawSphere(Vector3 center, float radius) { }
	public static void DrawWireSphere(Vector3 center, float radius) { }
	public static void DrawCube(Vector3 center, Vector3 size) { }
}
