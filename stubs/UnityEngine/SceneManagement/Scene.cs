// Stand-in for the Unity engine: a loaded scene (its name).
namespace UnityEngine.SceneManagement;

public struct Scene
{
	public string name { get; internal set; }
}
