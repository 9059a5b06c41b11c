// Stand-in for the Unity engine: input as the host sets it (held axes, one-frame key presses).
using System.Collections.Generic;

namespace UnityEngine;

public static class Input
{
	static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
	static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

	/// <summary>Host API: holds an axis at value until changed.</summary>
	public static void SetAxis(string name, float value) { axes[name] = value; }

	/// <summary>Host API: GetKeyDown(key) is true during the next frame only.</summary>
	public static void PressKey(KeyCode key) { pressed.Add(key); }

	public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0f;
	public static bool GetKeyDown(KeyCode key) => down.Contains(key);

	internal static void BeginFrame() { down = pressed; pressed = new HashSet<KeyCode>(); }
	internal static void EndFrame() { down.Clear(); }
	internal static void Reset() { axes.Clear(); pressed.Clear(); down.Clear(); }
}
