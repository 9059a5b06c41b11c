// Stand-in for the Unity engine: a sprite renderer (its tint).
namespace UnityEngine;

public sealed class SpriteRenderer : Renderer
{
	public Color color = Color.white;
}
