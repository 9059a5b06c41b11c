using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The player's side of the engine: registers scenes and prefabs, and carries out one command line
/// at a time (wait, axis, key, tap, hold, release, type, show), printing what it finds to the console.
/// </summary>
public static class Host
{
	const string Usage = "commands: wait S | axis H V | key K | tap NAME [N] | hold NAME | release NAME | type TEXT | show | quit";

	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

	public static void RegisterAll()
	{
		SceneManager.Register("Intro", Scenes.Intro);
		SceneManager.Register("Scene_Play", Scenes.Play);
		SceneManager.Register("TestAPI", Scenes.TestApi);
		if (Resources.Load("CarControl") == null)
		{
			Prefabs.RegisterAll();
		}
	}

	public static void Execute(string line)
	{
		line = (line ?? string.Empty).Trim();
		if (line.Length == 0 || line.StartsWith("#"))
		{
			return;
		}
		int sp = line.IndexOf(' ');
		string cmd = sp < 0 ? line : line.Substring(0, sp);
		string rest = sp < 0 ? string.Empty : line.Substring(sp + 1).Trim();
		string[] args = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (cmd)
			{
			case "wait" when args.Length == 1:
				PlayerLoop.Run(float.Parse(args[0], Inv));
				return;
			case "axis" when args.Length == 2:
				Axis(float.Parse(args[0], Inv), float.Parse(args[1], Inv));
				return;
			case "key" when args.Length == 1:
				Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), args[0], true));
				PlayerLoop.Frame();
				return;
			case "tap" when args.Length == 1 || args.Length == 2:
				Shown(args[0], args.Length == 2 ? int.Parse(args[1], Inv) : 0)?.onClick.Invoke();
				return;
			case "hold" when args.Length == 1:
			case "release" when args.Length == 1:
				Hold(args[0], cmd == "hold");
				return;
			case "type":
				InputField field = Last<InputField>();
				if (field == null)
				{
					Console.WriteLine("error: no active input field");
					return;
				}
				field.text = rest;
				return;
			case "show" when args.Length == 0:
				Show();
				return;
			}
		}
		catch (Exception e)
		{
			Console.WriteLine("error: " + e.Message);
			return;
		}
		Console.WriteLine(Usage);
	}

	/// <summary>Holds the joystick: the axes the game reads, and the stick's knob on the pad.</summary>
	static void Axis(float h, float v)
	{
		Input.SetAxis("Horizontal", h);
		Input.SetAxis("Vertical", v);
		foreach (UI_LineConnectJoystick pad in UnityEngine.Object.FindObjectsOfType<UI_LineConnectJoystick>(true))
		{
			pad.pad_joystick.anchoredPosition = pad.pad_base.anchoredPosition + new Vector2(h, v) * 60f;
		}
	}

	/// <summary>The live component of exactly this type whose object was activated last.</summary>
	static T Last<T>() where T : Component
	{
		Component best = null;
		foreach (Component c in UnityEngine.Object.FindObjectsOfType<Component>())
		{
			if (c.GetType() == typeof(T) && (best == null || c.gameObject.activationOrder > best.gameObject.activationOrder))
			{
				best = c;
			}
		}
		return best as T;
	}

	/// <summary>
	/// The shown button called name, as `show` prints it: the nth in that order, or with no n the one
	/// activated last; null, with the reason printed, when there is none or it is disabled.
	/// </summary>
	static Button Shown(string name, int n)
	{
		List<Button> found = new List<Button>();
		Walk(c => { if (c is Button && c.name == name) found.Add((Button)c); });
		Button button = n > 0 ? found.ElementAtOrDefault(n - 1) : found.OrderBy(b => b.gameObject.activationOrder).LastOrDefault();
		if (button == null)
		{
			Console.WriteLine("error: no button " + name + " on screen");
		}
		else if (!button.interactable)
		{
			Console.WriteLine("error: " + name + " is disabled");
			return null;
		}
		return button;
	}

	/// <summary>Presses (hold) or lets go (release) a shown button held down, such as turbo.</summary>
	static void Hold(string name, bool down)
	{
		Button button = Shown(name, 0);
		PointerHold hold = button == null ? null : button.GetComponent<PointerHold>();
		if (button != null && hold == null)
		{
			Console.WriteLine("error: " + name + " is not held");
		}
		else if (hold != null)
		{
			(down ? hold.down : hold.up).Invoke();
		}
	}

	/// <summary>Prints the screen: texts, buttons and bars below full, in hierarchy order.</summary>
	static void Show()
	{
		Walk(c =>
		{
			if (c is Text && ((Text)c).enabled)
			{
				Console.WriteLine("text: " + (((Text)c).text ?? string.Empty).Replace("\n", " "));
			}
			else if (c is Button)
			{
				Console.WriteLine("button: " + c.name + (((Button)c).interactable ? " enabled" : " disabled"));
			}
			else if (c is Image && ((Image)c).enabled && ((Image)c).fillAmount < 1f)
			{
				Console.WriteLine("bar: " + c.name + " " + ((Image)c).fillAmount.ToString("0.00", Inv));
			}
		});
	}

	/// <summary>Visits the components of the objects on screen (active in the hierarchy), in hierarchy order.</summary>
	static void Walk(Action<Component> visit)
	{
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
		{
			if (t.parent == null)
			{
				Walk(t, visit);
			}
		}
	}

	static void Walk(Transform t, Action<Component> visit)
	{
		if (!t.gameObject.activeInHierarchy)
		{
			return;
		}
		foreach (Component c in t.GetComponents<Component>())
		{
			visit(c);
		}
		for (int i = 0; i < t.childCount; i++)
		{
			Walk(t.GetChild(i), visit);
		}
	}
}
