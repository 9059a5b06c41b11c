// Stand-in for the Unity engine: a UI button (the host presses it by calling the bound method).
namespace UnityEngine.UI;

public class Button : Selectable
{
}
