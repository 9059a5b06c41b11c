using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The player's side of the engine: registers scenes and prefabs, and carries out one command line
/// at a time (wait, axis, key, tap, type, show), printing what it finds to the console.
/// </summary>
public static class Host
{
	const string Usage = "commands: wait S | axis H V | key K | tap Type.Method [arg] | type TEXT | show | quit";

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
			case "tap" when args.Length >= 1:
				Tap(args[0], args.Length > 1 ? rest.Substring(rest.IndexOf(' ') + 1).Trim() : null);
				return;
			case "type":
				InputField field = Last<InputField>(typeof(InputField));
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
			Console.WriteLine("error: " + (e is TargetInvocationException && e.InnerException != null ? e.InnerException : e).Message);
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
	static T Last<T>(Type type) where T : class
	{
		Component best = null;
		foreach (Component c in UnityEngine.Object.FindObjectsOfType<Component>())
		{
			if (c.GetType() == type && (best == null || c.gameObject.activationOrder > best.gameObject.activationOrder))
			{
				best = c;
			}
		}
		return best as T;
	}

	static void Tap(string target, string arg)
	{
		int dot = target.LastIndexOf('.');
		Type type = dot > 0 ? typeof(GamePlay).Assembly.GetType(target.Substring(0, dot)) : null;
		if (type == null)
		{
			Console.WriteLine("error: no type " + target);
			return;
		}
		string name = target.Substring(dot + 1);
		int count = arg == null ? 0 : 1;
		MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
			.Where(m => m.Name == name && !m.IsGenericMethod)
			.Select(m => new { m, ps = m.GetParameters() })
			.Where(x => x.ps.Length >= count && x.ps.Skip(count).All(p => p.HasDefaultValue) && (count == 0 || Convertible(x.ps[0].ParameterType)))
			.OrderBy(x => x.ps.Length).Select(x => x.m).FirstOrDefault();
		if (method == null)
		{
			Console.WriteLine("error: no public method " + target + (arg == null ? "()" : "(" + arg + ")"));
			return;
		}
		object self = null;
		if (!method.IsStatic)
		{
			self = Last<object>(type);
			if (self == null)
			{
				Console.WriteLine("error: no live " + type.Name);
				return;
			}
		}
		ParameterInfo[] ps = method.GetParameters();
		object[] values = ps.Select(p => p.HasDefaultValue ? p.DefaultValue : null).ToArray();
		if (count == 1)
		{
			values[0] = Convert(ps[0].ParameterType, arg);
		}
		method.Invoke(self, values);
	}

	static bool Convertible(Type t)
	{
		return t == typeof(bool) || t == typeof(int) || t == typeof(float) || t == typeof(string) || t.IsEnum;
	}

	static object Convert(Type t, string s)
	{
		if (t == typeof(string)) return s;
		if (t == typeof(bool)) return bool.Parse(s);
		if (t == typeof(int)) return int.Parse(s, Inv);
		if (t == typeof(float)) return float.Parse(s, Inv);
		return Enum.Parse(t, s, true);
	}

	/// <summary>Prints the screen: texts, buttons and bars below full, in hierarchy order.</summary>
	static void Show()
	{
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
		{
			if (t.parent == null)
			{
				Show(t);
			}
		}
	}

	static void Show(Transform t)
	{
		if (!t.gameObject.activeInHierarchy)
		{
			return;
		}
		foreach (Component c in t.GetComponents<Component>())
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
		}
		for (int i = 0; i < t.childCount; i++)
		{
			Show(t.GetChild(i));
		}
	}
}
