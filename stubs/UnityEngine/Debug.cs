// Stand-in for the Unity engine: the log, written to standard output, one line a call.
using System;

namespace UnityEngine;

public static class Debug
{
	public static void Log(object message, Object context = null) { Console.Out.WriteLine(message == null ? "Null" : message.ToString()); }
	public static void LogError(object message, Object context = null) { Log(message); }
	public static void LogException(Exception e, Object context = null) { Log(e.GetType().Name + ": " + e.Message + " " + (e.StackTrace ?? "").Split('\n')[0].Trim()); }
}
