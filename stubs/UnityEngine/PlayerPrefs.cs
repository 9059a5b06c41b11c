// Stand-in for the Unity engine: PlayerPrefs kept in a JSON file (PlayerPrefs.FilePath), written on Save.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine;

public static class PlayerPrefs
{
	/// <summary>Host API: the file the keys live in (read again when it changes).</summary>
	public static string FilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "CarChase", "PlayerPrefs.json");
	static Dictionary<string, object> data;
	static string loadedFrom;

	static Dictionary<string, object> Data
	{
		get
		{
			if (data != null && loadedFrom == FilePath) return data;
			data = new Dictionary<string, object>();
			loadedFrom = FilePath;
			if (!File.Exists(FilePath)) return data;
			foreach (JProperty p in JObject.Parse(File.ReadAllText(FilePath)).Properties())
			{
				data[p.Name] = p.Value.Type == JTokenType.Integer ? (int)p.Value : p.Value.Type == JTokenType.Float ? (float)p.Value : (object)(string)p.Value;
			}
			return data;
		}
	}

	public static bool HasKey(string key) => Data.ContainsKey(key);
	public static void SetString(string key, string value) { Data[key] = value ?? ""; }
	public static void SetInt(string key, int value) { Data[key] = value; }
	public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
	public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
	static T Get<T>(string key, T defaultValue) => Data.TryGetValue(key, out object v) && v is T ? (T)v : defaultValue;

	/// <summary>
	/// Keys reach the file only through this call, whereas Unity also writes PlayerPrefs to disk
	/// when the application quits.
	/// </summary>
	public static void Save()
	{
		Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
		File.WriteAllText(FilePath, JsonConvert.SerializeObject(Data, Formatting.Indented));
	}

	public static void DeleteAll()
	{
		data = new Dictionary<string, object>();
		loadedFrom = FilePath;
		if (File.Exists(FilePath)) File.Delete(FilePath);
	}
}
