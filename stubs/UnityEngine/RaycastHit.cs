// Stand-in for the Unity engine: a ray hit (never filled here: the world has no level geometry).
namespace UnityEngine;

public struct RaycastHit
{
}
