// Stand-in for the Unity engine: a UI transform; anchoredPosition is its local x/y, sizeDelta its size.
namespace UnityEngine;

public sealed class RectTransform : Transform
{
	public Vector2 sizeDelta = new Vector2(100f, 100f);

	public Vector2 anchoredPosition { get => new Vector2(lp.x, lp.y); set => lp = new Vector3(value.x, value.y, lp.z); }
}
