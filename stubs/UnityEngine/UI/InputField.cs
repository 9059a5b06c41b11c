// Stand-in for the Unity engine: a UI text field (its text; activating it does nothing here).
namespace UnityEngine.UI;

public class InputField : Selectable
{
	public string text = "";

	public void ActivateInputField() { }
}
