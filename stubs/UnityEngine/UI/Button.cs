// Stand-in for the Unity engine: a UI button; a press calls the listeners of its onClick.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI;

public class Button : Selectable
{
	[Serializable]
	public class ButtonClickedEvent : UnityEvent { }

	public ButtonClickedEvent onClick = new ButtonClickedEvent();
}
