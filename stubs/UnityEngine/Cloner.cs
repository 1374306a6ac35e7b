// Stands in for the Unity engine's Instantiate: copies a hierarchy and its components' serialized fields;
// references (and listeners) that point inside the original point at the copy, as Unity's serialization does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

#pragma warning disable SYSLIB0050

namespace UnityEngine
{
	internal static class Cloner
	{
		static readonly Assembly s_Engine = typeof(Object).Assembly;

		internal static Object Clone(Object original, Transform parent)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null)
			{
				var copy = (Object)New(original.GetType());
				CopyFields(original, copy, map, 0);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			EngineHost.Suspend();
			try
			{
				var root = CloneTree(src, map);
				foreach (var kv in new List<KeyValuePair<object, object>>(map))
					if (kv.Key is Component c) CopyFields(c, kv.Value, map, 0);
				root.name = src.name + "(Clone)";
				if (parent != null) { root.m_Transform.m_Parent = parent; parent.m_Children.Add(root.m_Transform); }
				else SceneManager.AddRoot(root, null);
				foreach (var o in map.Values) if (o is Component c) EngineHost.ComponentAdded(c);
			}
			finally { EngineHost.Resume(); }
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name, false) { m_ActiveSelf = src.m_ActiveSelf };
			map[src] = go;
			if (src.m_Transform is RectTransform) go.m_Transform.MoveInto(new RectTransform());
			map[src.m_Transform] = go.m_Transform;
			foreach (var c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				var copy = (Component)New(c.GetType());
				copy.m_GameObject = go;
				go.m_Components.Add(copy);
				map[c] = copy;
			}
			foreach (var child in src.m_Transform.m_Children)
			{
				var t = CloneTree(child.m_GameObject, map).m_Transform;
				t.m_Parent = go.m_Transform;
				go.m_Transform.m_Children.Add(t);
			}
			return go;
		}

		static object New(Type t)
		{
			try { return Activator.CreateInstance(t, true); }
			catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
		}

		// What Unity serializes: of game types the public and [SerializeField] fields, of the engine's own types all state.
		static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
		{
			for (var t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized) continue;
					if (t.Assembly != s_Engine && (f.IsInitOnly || !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null || !Serializable(f.FieldType))) continue;
					f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
				}
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || typeof(UnityEventBase).IsAssignableFrom(t)) return true;
			if (t.IsArray) return Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			if (t.Assembly == s_Engine) return t.IsValueType;
			return t.Assembly != typeof(object).Assembly && !t.IsAbstract && (t.Attributes & TypeAttributes.Serializable) != 0;
		}

		static object CopyValue(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null) return null;
			var t = v.GetType();
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			// Past ten levels of nesting, a value is passed over as it is, so the clone shares
			// that object with the original. Unity instead stops serializing at its depth limit of
			// ten and leaves the deeper fields unset.
			if (t.IsPrimitive || t.IsEnum || v is string || v is Delegate || depth > 10) return v;
			if (v is UnityEventBase ev) return ev.CloneWith(target => target != null && map.TryGetValue(target, out var mt) ? mt : target);
			if (v is Array a)
			{
				var na = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return na;
			}
			if (v is IList list)
			{
				var nl = (IList)Activator.CreateInstance(t);
				foreach (var e in list) nl.Add(CopyValue(e, map, depth + 1));
				return nl;
			}
			if (v is IDictionary dict)
			{
				var nd = (IDictionary)Activator.CreateInstance(t);
				foreach (DictionaryEntry e in dict) nd[e.Key] = CopyValue(e.Value, map, depth + 1);
				return nd;
			}
			if (t.IsValueType && t.Assembly == s_Engine || !Serializable(t)) return v;
			object copy = t.IsValueType ? v : New(t);   // a boxed struct is already a copy
			CopyFields(v, copy, map, depth + 1);
			return copy;
		}
	}
}
