// Stand-in for the Unity engine: JsonUtility on Newtonsoft.Json, fields only as Unity (public or [SerializeField]; no properties, no engine object references; enums as numbers).
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine;

public static class JsonUtility
{
	static readonly JsonSerializerSettings settings = new JsonSerializerSettings
	{
		ContractResolver = new FieldsOnly(),
		ObjectCreationHandling = ObjectCreationHandling.Replace,
		ReferenceLoopHandling = ReferenceLoopHandling.Ignore
	};

	public static string ToJson(object obj) { return ToJson(obj, false); }

	public static string ToJson(object obj, bool prettyPrint)
	{
		return obj == null ? "" : JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);
	}

	/// <summary>
	/// This stub reads top-level arrays and primitives, unlike Unity's FromJson, which requires
	/// JSON for an object type.
	/// </summary>
	public static T FromJson<T>(string json) { return JsonConvert.DeserializeObject<T>(json, settings); }
	public static void FromJsonOverwrite(string json, object objectToOverwrite) { JsonConvert.PopulateObject(json, objectToOverwrite, settings); }

	sealed class FieldsOnly : DefaultContractResolver
	{
		protected override List<MemberInfo> GetSerializableMembers(Type type)
		{
			List<MemberInfo> list = new List<MemberInfo>();
			HashSet<string> seen = new HashSet<string>();
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				List<MemberInfo> level = new List<MemberInfo>();
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || !Fits(f.FieldType) || !seen.Add(f.Name)) continue;
					level.Add(f);
				}
				list.InsertRange(0, level);
			}
			return list;
		}

		/// <summary>
		/// In this stub, Dictionary fields pass this check and are written, whereas Unity's
		/// JsonUtility leaves them out.
		/// </summary>
		static bool Fits(Type t)
		{
			Type e = t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : t;
			return !typeof(Object).IsAssignableFrom(e) && !typeof(Delegate).IsAssignableFrom(e);
		}

		protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
		{
			JsonProperty p = base.CreateProperty(member, memberSerialization);
			p.Readable = p.Writable = true;
			return p;
		}
	}
}
