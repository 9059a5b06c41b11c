// Stand-in for the Unity engine: a navigation obstacle (nothing navigates around it here).
namespace UnityEngine.AI;

public sealed class NavMeshObstacle : Behaviour
{
}
