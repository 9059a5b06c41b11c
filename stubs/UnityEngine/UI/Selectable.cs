// Stand-in for the Unity engine: a UI control that can be made non-interactable and selected.
namespace UnityEngine.UI;

public class Selectable : Behaviour
{
	public bool interactable = true;

	public virtual void Select() { }
}
