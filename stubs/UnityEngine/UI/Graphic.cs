// Stand-in for the Unity engine: the base of UI graphics (a colour).
namespace UnityEngine.UI;

public class Graphic : Behaviour
{
	public Color color = Color.white;
}
