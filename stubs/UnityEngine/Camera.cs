// Stand-in for the Unity engine: an orthographic camera projecting along its own axes (a top-down camera is turned Euler(90, 0, 0)).
namespace UnityEngine;

public sealed class Camera : Behaviour
{
	public float orthographicSize = 5f;

	/// <summary>The first live, enabled camera tagged "MainCamera".</summary>
	public static Camera main
	{
		get
		{
			foreach (GameObject go in PlayerLoop.objects)
			{
				if (go.tag != "MainCamera" || !go.Live) continue;
				Camera c = go.GetComponent<Camera>();
				if (c != null && c.enabled) return c;
			}
			return null;
		}
	}

	public float aspect => (float)Screen.width / Screen.height;

	/// <summary>x, y in 0..1 across the view; z the distance in front of the camera.</summary>
	public Vector3 WorldToViewportPoint(Vector3 position)
	{
		Transform t = transform;
		Vector3 d = position - t.position;
		return new Vector3(0.5f + Vector3.Dot(d, t.right) / (2f * orthographicSize * aspect),
			0.5f + Vector3.Dot(d, t.up) / (2f * orthographicSize), Vector3.Dot(d, t.forward));
	}
}
