// Stands in for the Unity engine's player loop: the host (example program or test) drives the frames.
// Lifecycle messages are found by reflection on the behaviours' (also private) methods, as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class EngineHost
	{
		public static float FrameTime = 1f / 30f;

		internal static int s_Frame, s_Suspend;
		internal static double s_Time;
		internal static bool s_InFrame, s_PastEndOfFrame;
		internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		internal static readonly List<Object> s_DestroyQueue = new List<Object>();
		static readonly List<GameObject> s_Pending = new List<GameObject>();

		// All live root objects of the loaded scenes, the DontDestroyOnLoad ones included.
		public static List<GameObject> RootObjects { get { return SceneManager.AllRoots(); } }

		// One frame: web answers, scene loads, Start, Update, coroutines, LateUpdate, destroys, OnGUI, end-of-frame coroutines, destroys.
		public static void RunFrame()
		{
			s_InFrame = true; s_PastEndOfFrame = false;
			s_Frame++;
			s_Time += FrameTime;
			try
			{
				UnityWebRequest.CompletePending();
				SceneManager.ProcessPending();
				var list = s_Behaviours.ToArray();
				foreach (var b in list) if (!b.m_Started && b.isActiveAndEnabled) RunStart(b);
				foreach (var b in list) if (b.isActiveAndEnabled) { if (!b.m_Started) RunStart(b); Call(b, "Update"); }
				foreach (var c in s_Coroutines.ToArray()) if (c.Ready(false)) c.Step();
				foreach (var b in list) if (b.isActiveAndEnabled && b.m_Started) Call(b, "LateUpdate");
				ProcessDestroys();
				GUI.Labels.Clear();
				foreach (var b in s_Behaviours.ToArray()) if (b.isActiveAndEnabled && b.m_Started) Call(b, "OnGUI");
				s_PastEndOfFrame = true;
				foreach (var c in s_Coroutines.ToArray()) if (c.Ready(true)) c.Step();
				ProcessDestroys();
			}
			finally { s_InFrame = false; }
		}

		public static void RunSeconds(float seconds)
		{
			for (int n = (int)Math.Ceiling(seconds / FrameTime - 1e-4); n > 0; n--) RunFrame();
		}

		// Destroys everything; clears coroutines, scenes, time and the recorded state (registered scene builders stay).
		public static void Reset()
		{
			foreach (var go in RootObjects) Safe(() => DestroyNow(go));
			s_Behaviours.Clear(); s_Coroutines.Clear(); s_DestroyQueue.Clear(); s_Pending.Clear();
			s_Suspend = s_Frame = 0; s_Time = 0; s_InFrame = false;
			SceneManager.ResetScenes();
			UnityWebRequest.ResetPending();
			Input.s_Held.Clear();
			Application.OpenedUrls.Clear(); Application.QuitRequested = false; Application.targetFrameRate = -1;
			PlayerPrefs.Reload();
			GUI.Labels.Clear(); Caching.CleanCount = 0;
		}

		internal static void ComponentAdded(Component c)
		{
			if (!(c is MonoBehaviour mb)) return;
			s_Behaviours.Add(mb);
			if (c.m_GameObject.activeInHierarchy) Activate(c.m_GameObject, false);
		}

		internal static void ActiveChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (now && !was) Activate(go, true);
			else if (was && !now) Deactivate(go);
		}

		// Awake then OnEnable for each behaviour not yet awake / enabled (children too when deep). Put off while suspended.
		internal static void Activate(GameObject go, bool deep)
		{
			if (s_Suspend > 0) { s_Pending.Add(go); return; }
			foreach (var c in go.m_Components.ToArray())
			{
				if (!(c is MonoBehaviour b) || b.m_Destroyed || !go.activeInHierarchy) continue;
				if (!b.m_Awoken) { b.m_Awoken = true; Call(b, "Awake"); }
				if (b.m_Enabled && !b.m_OnEnabled && !b.m_Destroyed && go.activeInHierarchy) { b.m_OnEnabled = true; Call(b, "OnEnable"); }
			}
			if (deep)
				foreach (var t in go.m_Transform.m_Children.ToArray())
					if (t.m_GameObject.activeInHierarchy) Activate(t.m_GameObject, true);
		}

		// OnDisable for the enabled behaviours of the object and its active children; their coroutines stop, as in Unity.
		static void Deactivate(GameObject go)
		{
			foreach (var c in go.m_Components.ToArray())
				if (c is MonoBehaviour b && !b.m_Destroyed)
				{
					b.StopAllCoroutines();
					if (b.m_OnEnabled) { b.m_OnEnabled = false; Call(b, "OnDisable"); }
				}
			foreach (var t in go.m_Transform.m_Children.ToArray())
				if (t.m_GameObject.m_ActiveSelf) Deactivate(t.m_GameObject);
		}

		internal static void EnabledChanged(Behaviour be)
		{
			if (!(be is MonoBehaviour b) || !b.m_Awoken || !b.m_GameObject.activeInHierarchy || b.m_Enabled == b.m_OnEnabled) return;
			b.m_OnEnabled = b.m_Enabled;
			Call(b, b.m_Enabled ? "OnEnable" : "OnDisable");
		}

		// Objects built while suspended (a scene builder, a clone) get Awake/OnEnable when it ends, as after a scene file load.
		internal static void Suspend() { s_Suspend++; }
		internal static void Resume()
		{
			if (--s_Suspend > 0) return;
			var pending = s_Pending.ToArray();
			s_Pending.Clear();
			foreach (var go in pending) if (go.activeInHierarchy) Activate(go, true);
		}

		static void RunStart(MonoBehaviour b)
		{
			b.m_Started = true;
			var m = FindMethod(b.GetType(), "Start", 0);
			if (m != null && Safe(() => m.Invoke(b, null)) is IEnumerator e && b.isActiveAndEnabled) b.StartCoroutine(e);
		}

		static void ProcessDestroys()
		{
			var list = s_DestroyQueue.ToArray();
			s_DestroyQueue.Clear();
			foreach (var o in list) if (o) DestroyNow(o);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj is GameObject go)
			{
				if (go.activeInHierarchy) Deactivate(go);
				DestroyTree(go);
				var t = go.m_Transform;
				if (t.m_Parent != null) t.m_Parent.m_Children.Remove(t);
				else SceneManager.RemoveRoot(go);
			}
			else if (obj is Component c && !(c is Transform))
			{
				if (c is MonoBehaviour b) { b.StopAllCoroutines(); if (b.m_OnEnabled) { b.m_OnEnabled = false; Call(b, "OnDisable"); } }
				DestroyComponent(c);
				c.m_GameObject.m_Components.Remove(c);
			}
			else obj.m_Destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			foreach (var t in go.m_Transform.m_Children.ToArray()) DestroyTree(t.m_GameObject);
			foreach (var c in go.m_Components.ToArray()) DestroyComponent(c);
			go.m_Destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour b && !b.m_Destroyed)
			{
				b.StopAllCoroutines();
				if (b.m_Awoken) Call(b, "OnDestroy");
				s_Behaviours.Remove(b);
			}
			c.m_Destroyed = true;
		}

		static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();

		// The instance method of that name and parameter count, of any visibility, the most derived first.
		internal static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			var key = (type, name, parameters);
			if (s_Methods.TryGetValue(key, out var m)) return m;
			for (var t = type; t != null && m == null; t = t.BaseType)
				foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length == parameters && !mi.IsGenericMethodDefinition) { m = mi; break; }
			return s_Methods[key] = m;
		}

		internal static void Call(MonoBehaviour target, string name)
		{
			var m = FindMethod(target.GetType(), name, 0);
			if (m != null) Safe(() => m.Invoke(target, null));
		}

		internal static object Safe(Func<object> f)
		{
			try { return f(); }
			catch (Exception e) { LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e); return null; }
		}
		internal static void Safe(Action f) { Safe(() => { f(); return null; }); }
		// Exceptions thrown by lifecycle methods, coroutines and listeners are logged and passed over, as Unity does.
		internal static void LogException(Exception e) { Debug.Log("Exception: " + e); }
	}
}
