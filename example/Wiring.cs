using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// Does for a built component what a scene file does: each unset serialized field of an own component
	/// type gets the component of exactly that type already in the scene, else a new child object holding
	/// one; an engine component (Text, Button, ...) or GameObject field gets a new child named after the
	/// field; lists and arrays start empty, strings empty. New components are filled the same way.
	/// </summary>
	public static class Wiring
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Assembly Engine = typeof(GameObject).Assembly;

		public static T Fill<T>(T c) where T : Component
		{
			for (Type type = c.GetType(); type != null && type.Assembly != Engine; type = type.BaseType) {
				foreach (FieldInfo field in type.GetFields(Fields)) {
					if (!field.IsInitOnly && (field.IsPublic || field.IsDefined(typeof(SerializeField))) && !field.IsDefined(typeof(NonSerializedAttribute))) {
						FillField(c, field);
					}
				}
			}
			return c;
		}

		/// <summary>Sets a (private) serialized field, as a scene file would: prefabs, materials, values. Returns c.</summary>
		public static T Set<T>(T c, string fieldName, object value) where T : Component
		{
			FieldOf(c.GetType(), fieldName).SetValue(c, value);
			return c;
		}

		/// <summary>A new child object named name holding a (filled) T.</summary>
		public static T Add<T>(GameObject parent, string name) where T : Component
		{
			return (T)Fill(NewComponent(Child(parent, name), typeof(T)));
		}

		public static GameObject Child(GameObject parent, string name)
		{
			var go = new GameObject(name);
			go.transform.SetParent(parent.transform, false);
			return go;
		}

		/// <summary>The button in owner's field calls listener (a listener set in the scene file).</summary>
		public static void OnClick(Component owner, string buttonField, UnityEngine.Events.UnityAction listener)
		{
			((UnityEngine.UI.Button)FieldOf(owner.GetType(), buttonField).GetValue(owner)).onClick.AddListener(listener);
		}

		/// <summary>For each name a new child "NameButton" (a name ending in Button is kept) whose tap calls owner's OnClickName.</summary>
		public static void Buttons(Component owner, params string[] names)
		{
			foreach (string name in names) {
				Add<UnityEngine.UI.Button>(owner.gameObject, name.EndsWith("Button") ? name : name + "Button").onClick
					.AddListener((UnityEngine.Events.UnityAction)Delegate.CreateDelegate(typeof(UnityEngine.Events.UnityAction), owner, "OnClick" + name));
			}
		}

		static FieldInfo FieldOf(Type type, string name)
		{
			for (Type t = type; t != null; t = t.BaseType) {
				FieldInfo f = t.GetField(name, Fields);
				if (f != null) {
					return f;
				}
			}
			throw new ArgumentException(type.Name + " has no field " + name);
		}

		static void FillField(Component c, FieldInfo field)
		{
			Type type = field.FieldType;
			object value = field.GetValue(c);
			if (type == typeof(GameObject) && (GameObject)value == null) {
				field.SetValue(c, Child(c.gameObject, ChildName(field)));
			}
			else if (typeof(Component).IsAssignableFrom(type) && (Component)value == null) {
				field.SetValue(c, Find(c, type) ?? Fill(NewComponent(Child(c.gameObject, ChildName(field)), type)));
			}
			else if (value == null && type == typeof(string)) {
				field.SetValue(c, string.Empty);
			}
			else if (value == null && type.IsArray) {
				field.SetValue(c, Array.CreateInstance(type.GetElementType(), 0));
			}
			else if (value == null && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
				field.SetValue(c, Activator.CreateInstance(type));
			}
		}

		static Component Find(Component c, Type type)
		{
			if (type.Assembly != Engine) {
				foreach (Component found in c.transform.root.GetComponentsInChildren(type, true)) {
					if (found != c && found.GetType() == type) {
						return found;
					}
				}
			}
			return null;
		}

		static Component NewComponent(GameObject go, Type type)
		{
			return go.GetComponent(type) ?? go.AddComponent(type);
		}

		static string ChildName(FieldInfo field)
		{
			string name = field.Name.StartsWith("m_") ? field.Name.Substring(2) : field.Name;
			return char.ToUpperInvariant(name[0]) + name.Substring(1);
		}
	}
}
