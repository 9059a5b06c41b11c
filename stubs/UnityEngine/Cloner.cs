// Stand-in for the Unity engine: Instantiate's copy (hierarchy cloned, fresh components given the original's serialized fields, references and wired listeners into the copy remapped).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine;

internal static class Cloner
{
	const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

	/// <summary>The copy is built with Awake deferred; Awake runs on its active objects once it is whole.</summary>
	internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
	{
		if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
		GameObject src = original as GameObject ?? (original as Component)?.gameObject;
		Object copy = src == null ? original.CloneRaw() : null;
		if (copy != null) copy.name = original.name + "(Clone)";
		if (copy != null) return copy;
		Dictionary<Object, Object> map = new Dictionary<Object, Object>();
		PlayerLoop.BeginDefer();
		try
		{
			Transform t = Tree(src, map).tr;
			t.name = src.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> p in map) if (p.Key is Component) CopyFields(p.Key, p.Value, map, true);
			t.par = parent ? parent : null;
			t.par?.kids.Add(t);
			if (pos.HasValue || !parent || worldStays)
			{
				t.position = pos ?? src.tr.position;
				t.rotation = rot ?? src.tr.rotation;
			}
			PlayerLoop.Refresh(t.go);
			return map[original];
		}
		finally
		{
			PlayerLoop.EndDefer();
		}
	}

	static GameObject Tree(GameObject src, Dictionary<Object, Object> map)
	{
		GameObject go = new GameObject(src.name, false) { active = src.active, tag = src.tag, layer = src.layer, isStatic = src.isStatic };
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
			Transform child = Tree(k.go, map).tr;
			child.par = go.tr;
			go.tr.kids.Add(child);
		}
		return go;
	}

	/// <summary>Game classes give their public or [SerializeField] fields; engine parts every field not [NonSerialized].</summary>
	static void CopyFields(object from, object to, Dictionary<Object, Object> map, bool component)
	{
		for (Type t = from.GetType(); t != typeof(Component) && t != typeof(object); t = t.BaseType)
		{
			bool all = component && t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
			foreach (FieldInfo f in t.GetFields(Fields))
			{
				object v;
				if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || !(all || f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
				if (Copy(f.GetValue(from), f.FieldType, map, 0, out v)) f.SetValue(to, v);
			}
		}
	}

	/// <summary>Unity's rules: engine objects remapped into the copy, lists and arrays and [Serializable] classes deep-copied, other classes left out.</summary>
	static bool Copy(object v, Type type, Dictionary<Object, Object> map, int depth, out object result)
	{
		Object o = v as Object, m;
		result = o != null && map.TryGetValue(o, out m) ? m : v;
		// A null field stays null in the copy here, while Unity's serializer gives a null field of
		// a [Serializable] class type a new instance.
		if (v == null || type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type)) return true;
		bool list = type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
		Type e = type.IsArray ? type.GetElementType() : list ? type.GetGenericArguments()[0] : null;
		// In this stub, listeners added with AddListener are carried into the copy and retargeted;
		// Unity serializes only persistent calls, so such runtime listeners are not copied.
		if (v is Events.UnityAction call)
		{
			result = Rebind(call, map);
			return true;
		}
		if (depth > 10 || typeof(Delegate).IsAssignableFrom(type)) return false;
		if (e != null)
		{
			IList src = (IList)v, n = type.IsArray ? Array.CreateInstance(e, src.Count) : (IList)Activator.CreateInstance(type);
			for (int i = 0; i < src.Count; i++)
			{
				if (!Copy(src[i], e, map, depth + 1, out object x)) return false;
				if (type.IsArray) n[i] = x;
				else n.Add(x);
			}
			result = n;
			return true;
		}
		if (!type.IsDefined(typeof(SerializableAttribute), false) || type.IsGenericType || (type.Namespace ?? "").StartsWith("System")) return false;
		// The copy takes the value's runtime type, whereas Unity stores a field without
		// [SerializeReference] by its declared type.
		Type rt = v.GetType();
		result = rt.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
			? Activator.CreateInstance(rt, true) : RuntimeHelpers.GetUninitializedObject(rt);
		CopyFields(v, result, map, false);
		return true;
	}

	/// <summary>A wired listener calls the copy: its target remapped, or a lambda's captured objects.</summary>
	static Delegate Rebind(Delegate d, Dictionary<Object, Object> map)
	{
		object target = d.Target;
		if (target is Object o) target = map.TryGetValue(o, out Object m) ? m : o;
		else if (target != null)
		{
			target = RuntimeHelpers.GetUninitializedObject(target.GetType());
			CopyFields(d.Target, target, map, false);
		}
		return target == null ? d : Delegate.CreateDelegate(d.GetType(), target, d.Method);
	}
}
