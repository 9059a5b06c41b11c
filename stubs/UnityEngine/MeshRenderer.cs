// Stand-in for the Unity engine: a mesh renderer.
namespace UnityEngine;

public sealed class MeshRenderer : Renderer
{
}
