// Stands in for the Unity engine: Object, GameObject, Component, Behaviour, Transform, ScriptableObject and the
// serialization attributes. Hierarchy, destruction and Unity's "== null" on destroyed objects.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

#pragma warning disable CS0660, CS0661

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool m_Destroyed;
		[NonSerialized] string m_Name = "";

		public virtual string name { get { return m_Name; } set { m_Name = value ?? ""; } }
		public override string ToString() { return IsNull(this) ? "null" : name + " (" + GetType().FullName + ")"; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }
		public static bool operator ==(Object x, Object y) { return IsNull(x) || IsNull(y) ? IsNull(x) && IsNull(y) : ReferenceEquals(x, y); }
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public static implicit operator bool(Object exists) { return !IsNull(exists); }

		// Destroy takes effect at the end of the frame, DestroyImmediate at once.
		public static void Destroy(Object obj) { if (!IsNull(obj)) EngineHost.s_DestroyQueue.Add(obj); }
		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) EngineHost.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// Here a child object or its component moves its whole root to DontDestroyOnLoad,
			// unlike Unity, which acts only on root objects and only warns for others.
			if (go != null) SceneManager.MoveToDontDestroy(go.transform.root.gameObject);
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Cloner.Clone(original, parent); }

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type)
		{
			foreach (var root in EngineHost.RootObjects)
				foreach (var c in root.GetComponentsInChildren(type)) return c;
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal Transform m_Transform;
		[NonSerialized] internal List<Component> m_Components = new List<Component>();
		[NonSerialized] internal bool m_ActiveSelf = true;
		[NonSerialized] internal SceneData m_Scene;   // on roots

		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			m_Transform = new Transform { m_GameObject = this };
			m_Components.Add(m_Transform);
			if (inScene) SceneManager.AddRoot(this);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool activeInHierarchy { get { return !m_Destroyed && ActiveChain; } }
		internal bool ActiveChain { get { for (var t = m_Transform; t != null; t = t.m_Parent) if (!t.m_GameObject.m_ActiveSelf) return false; return true; } }

		public void SetActive(bool value)
		{
			// A destroyed object returns silently here, where Unity throws a
			// MissingReferenceException for any call on a destroyed GameObject.
			if (m_ActiveSelf == value || m_Destroyed) return;
			bool was = activeInHierarchy;
			m_ActiveSelf = value;
			EngineHost.ActiveChanged(this, was);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(rc.m_Type) == null) AddComponent(rc.m_Type);
			if (type == typeof(RectTransform))
			{
				if (!(m_Transform is RectTransform)) m_Transform.MoveInto(new RectTransform());
				return m_Transform;
			}
			var c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			EngineHost.ComponentAdded(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (var c in m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponents<T>() { var l = new List<T>(); foreach (var c in m_Components) if (!c.m_Destroyed && c is T t) l.Add(t); return l.ToArray(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { var a = GetComponentsInChildren<T>(includeInactive); return a.Length > 0 ? a[0] : default(T); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { var l = new List<T>(); m_Transform.Collect(l, includeInactive); return l.ToArray(); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			var l = new List<Component>();
			foreach (var c in GetComponentsInChildren<Component>(includeInactive)) if (type.IsInstanceOfType(c)) l.Add(c);
			return l.ToArray();
		}

		public static GameObject Find(string name)
		{
			foreach (var root in EngineHost.RootObjects)
				foreach (var t in root.GetComponentsInChildren<Transform>()) if (t.name == name) return t.m_GameObject;
			return null;
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject?.m_Transform; } }
		public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return m_GameObject.GetComponentsInChildren(type, includeInactive); }
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;
		public bool enabled { get { return m_Enabled; } set { if (m_Enabled != value) { m_Enabled = value; EngineHost.EnabledChanged(this); } } }
		public bool isActiveAndEnabled { get { return m_Enabled && !m_Destroyed && m_GameObject.activeInHierarchy; } }
	}

	public class ScriptableObject : Object
	{
		/// <summary>
		/// Here this only constructs the object, while Unity's CreateInstance also calls the
		/// ScriptableObject's Awake and OnEnable.
		/// </summary>
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)Activator.CreateInstance(typeof(T), true); }
	}

	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform m_Parent;
		[NonSerialized] internal List<Transform> m_Children = new List<Transform>();
		internal Vector3 m_LocalPosition;
		internal Vector3 m_LocalScale = Vector3.one;

		internal Transform() { }

		// Hands hierarchy and pose to the RectTransform that replaces this one, as adding one does in Unity.
		internal void MoveInto(Transform t)
		{
			var go = m_GameObject;
			t.m_GameObject = go; t.m_Parent = m_Parent; t.m_Children = m_Children;
			t.m_LocalPosition = m_LocalPosition; t.m_LocalScale = m_LocalScale;
			foreach (var c in m_Children) c.m_Parent = t;
			if (m_Parent != null) m_Parent.m_Children[m_Parent.m_Children.IndexOf(this)] = t;
			go.m_Components[go.m_Components.IndexOf(this)] = t;
			go.m_Transform = t;
			m_Destroyed = true;
		}

		public Transform parent { get { return m_Parent; } set { SetParent(value); } }
		public Transform root { get { var t = this; while (t.m_Parent != null) t = t.m_Parent; return t; } }
		public IEnumerator GetEnumerator() { return m_Children.ToArray().GetEnumerator(); }

		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			if (m_Destroyed || p == m_Parent) return;
			var go = m_GameObject;
			bool was = go.activeInHierarchy;
			Vector3 wp = position, ws = lossyScale;
			SceneData scene = root.m_GameObject.m_Scene;
			if (m_Parent != null) m_Parent.m_Children.Remove(this);
			else SceneManager.RemoveRoot(go);
			m_Parent = p;
			if (p != null) p.m_Children.Add(this);
			else SceneManager.AddRoot(go, scene);
			if (worldPositionStays)
			{
				position = wp;
				var ps = p != null ? p.lossyScale : Vector3.one;
				m_LocalScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
			}
			EngineHost.ActiveChanged(go, was);
		}
		static float Div(float a, float b) { return b == 0 ? a : a / b; }

		public Transform Find(string n)
		{
			var t = this;
			foreach (var part in n.Split('/'))
			{
				t = t.m_Children.Find(c => c.m_GameObject.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string n) { return Find(n); }   // the old Unity name of Find

		// Components of this object and its descendants, depth first; unless includeInactive only of objects active in the
		// hierarchy, the object itself too, as Unity.
		internal void Collect<T>(List<T> l, bool includeInactive)
		{
			if (m_Destroyed || !includeInactive && !m_GameObject.ActiveChain) return;
			foreach (var c in m_GameObject.m_Components) if (!c.m_Destroyed && c is T t) l.Add(t);
			foreach (var c in m_Children.ToArray()) c.Collect(l, includeInactive);
		}

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
		internal Vector3 lossyScale { get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); } }
		public Vector3 position
		{
			get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set
			{
				if (m_Parent == null) { m_LocalPosition = value; return; }
				var s = m_Parent.lossyScale; var v = value - m_Parent.position;
				m_LocalPosition = new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
			}
		}
		/// <summary>
		/// This stub's transforms have no rotation, so TransformPoint only scales and offsets,
		/// unlike Unity's public TransformPoint, which also rotates.
		/// </summary>
		internal Vector3 TransformPoint(Vector3 p) { return position + Vector3.Scale(lossyScale, p); }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute { internal Type m_Type; public RequireComponent(Type requiredComponent) { m_Type = requiredComponent; } }
}
