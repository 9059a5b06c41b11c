using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts the intro (or the scene named on the command line), then runs one command per input line.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Host.RegisterAll();
		SceneManager.LoadScene(args.Length > 0 ? args[0] : "Intro");
		PlayerLoop.Frame();
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			Host.Execute(line);
		}
	}
}
