// Stand-in for the Unity engine: Instantiate's copy (hierarchy cloned, fresh components given the original's serialized fields, references into the copy remapped).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null)
			{
				Object copy = original.CloneRaw();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			PlayerLoop.BeginDefer();
			try
			{
				GameObject clone = Tree(src, map);
				clone.name = src.name + "(Clone)";
				foreach (KeyValuePair<Object, Object> p in map)
				{
					if (p.Key is Component) CopyFields(p.Key, p.Value, map);
				}
				Transform t = clone.tr, s = src.tr;
				if (parent)
				{
					t.par = parent;
					parent.kids.Add(t);
				}
				if (pos.HasValue)
				{
					t.position = pos.Value;
					t.rotation = rot.Value;
				}
				else if (!parent || worldStays)
				{
					t.position = s.position;
					t.rotation = s.rotation;
				}
				PlayerLoop.Refresh(clone);
				return map[original];
			}
			finally
			{
				PlayerLoop.EndDefer();
			}
		}

		static GameObject Tree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name, false);
			go.active = src.active;
			go.tag = src.tag;
			go.layer = src.layer;
			go.isStatic = src.isStatic;
			if (src.tr is RectTransform) go.AddComponent<RectTransform>();
			map[src] = go;
			map[src.tr] = go.tr;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = go;
				go.components.Add(n);
				map[c] = n;
			}
			foreach (Transform k in src.tr.kids)
			{
				GameObject child = Tree(k.go, map);
				child.tr.par = go.tr;
				go.tr.kids.Add(child.tr);
			}
			return go;
		}

		/// <summary>Game scripts: public or [SerializeField] fields; engine parts: every field not [NonSerialized].</summary>
		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(object); t = t.BaseType)
			{
				bool engine = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (f.IsNotSerialized || f.IsInitOnly || !(engine || f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
					object v;
					if (Copy(f.GetValue(from), f.FieldType, map, 0, out v)) f.SetValue(to, v);
				}
			}
		}

		static bool Copy(object v, Type type, Dictionary<Object, Object> map, int depth, out object result)
		{
			result = v;
			if (typeof(Object).IsAssignableFrom(type))
			{
				Object o = v as Object, m;
				if (!ReferenceEquals(o, null) && map.TryGetValue(o, out m)) result = m;
				return true;
			}
			if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type.IsValueType) return true;
			if (depth > 10 || typeof(Delegate).IsAssignableFrom(type)) return false;
			if (type.IsArray && type.GetArrayRank() == 1)
			{
				if (v == null) return true;
				Array a = (Array)v, n = Array.CreateInstance(type.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					object e;
					if (!Copy(a.GetValue(i), type.GetElementType(), map, depth + 1, out e)) return false;
					n.SetValue(e, i);
				}
				result = n;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				if (v == null) return true;
				IList l = (IList)Activator.CreateInstance(type);
				foreach (object x in (IList)v)
				{
					object e;
					if (!Copy(x, type.GetGenericArguments()[0], map, depth + 1, out e)) return false;
					l.Add(e);
				}
				result = l;
				return true;
			}
			if (!type.IsClass || (type.Attributes & TypeAttributes.Serializable) == 0 || type.IsGenericType || (type.Namespace ?? "").StartsWith("System")) return false;
			if (v == null) return true;
			Type rt = v.GetType();
			object copy = rt.GetConstructor(Fields & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(rt, true) : RuntimeHelpers.GetUninitializedObject(rt);
			for (Type t = rt; t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (f.IsNotSerialized || f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
					object e;
					if (Copy(f.GetValue(v), f.FieldType, map, depth + 1, out e)) f.SetValue(copy, e);
				}
			}
			result = copy;
			return true;
		}
	}
}
