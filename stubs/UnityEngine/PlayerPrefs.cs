// Stand-in for the Unity engine: PlayerPrefs kept in a JSON file (PlayerPrefs.FilePath), written on Save.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		/// <summary>Host API: the file the keys live in.</summary>
		public static string FilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CarChase", "PlayerPrefs.json");
		static Dictionary<string, object> data;
		static string loadedFrom;

		static Dictionary<string, object> Data
		{
			get
			{
				if (data != null && loadedFrom == FilePath) return data;
				data = new Dictionary<string, object>();
				loadedFrom = FilePath;
				try
				{
					if (File.Exists(FilePath))
					{
						foreach (JProperty p in JObject.Parse(File.ReadAllText(FilePath)).Properties())
						{
							JTokenType t = p.Value.Type;
							data[p.Name] = t == JTokenType.Integer ? (object)(int)p.Value : t == JTokenType.Float ? (object)(float)p.Value : (string)p.Value;
						}
					}
				}
				catch (Exception e)
				{
					Debug.LogError("PlayerPrefs: cannot read " + FilePath + ": " + e.Message);
				}
				return data;
			}
		}

		public static bool HasKey(string key) { return Data.ContainsKey(key); }
		public static void DeleteKey(string key) { Data.Remove(key); }
		public static void SetString(string key, string value) { Data[key] = value ?? ""; }
		public static void SetInt(string key, int value) { Data[key] = value; }
		public static void SetFloat(string key, float value) { Data[key] = value; }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }

		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return Data.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
			File.WriteAllText(FilePath, JsonConvert.SerializeObject(Data, Formatting.Indented));
		}

		/// <summary>Removes every key and the file.</summary>
		public static void DeleteAll()
		{
			data = new Dictionary<string, object>();
			loadedFrom = FilePath;
			if (File.Exists(FilePath)) File.Delete(FilePath);
		}
	}
}
