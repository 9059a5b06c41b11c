// Stand-in for the Unity engine: a UI text field; focused once selected or activated while active.
using System;

namespace UnityEngine.UI;

public class InputField : Selectable
{
	public string text = "";
	[NonSerialized] bool focused;

	public bool isFocused => focused && isActiveAndEnabled;

	public override void Select() { focused = true; }
	public void ActivateInputField() { focused = true; }
	public void DeactivateInputField() { focused = false; }
}
