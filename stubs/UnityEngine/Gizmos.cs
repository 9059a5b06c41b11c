// Stand-in for the Unity engine: editor gizmo drawing (no-ops here).
namespace UnityEngine;

public static class Gizmos
{
	public static Color color;
	public static void DrawLine(Vector3 from, Vector3 to) { }
}
