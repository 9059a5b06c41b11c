// Stand-in for the Unity engine: a sprite renderer (sprite and tint).
namespace UnityEngine;

public sealed class SpriteRenderer : Renderer
{
	public Sprite sprite;
	public Color color = Color.white;
}
