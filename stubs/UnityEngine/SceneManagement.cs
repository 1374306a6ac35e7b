// Stands in for the Unity engine's UnityEngine.SceneManagement. There are no scene files: a scene is loaded by calling
// the builder the host registered under its name; root objects created while it runs belong to that scene.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	internal class SceneData
	{
		public string name;
		public bool loaded;
		public readonly List<GameObject> roots = new List<GameObject>();
	}

	public enum LoadSceneMode { Single = 0, Additive = 1 }

	public struct Scene
	{
		internal readonly SceneData m_Data;
		internal Scene(SceneData data) { m_Data = data; }
		public bool isLoaded { get { return m_Data != null && m_Data.loaded; } }
		public bool IsValid() { return m_Data != null; }
		/// <summary>
		/// An invalid scene gives an empty array in this stub, unlike Unity, which throws an
		/// ArgumentException for a scene that is not loaded.
		/// </summary>
		public GameObject[] GetRootGameObjects() { return m_Data == null ? new GameObject[0] : m_Data.roots.FindAll(go => go).ToArray(); }
	}

	public static class SceneManager
	{
		static readonly Dictionary<string, Action> s_Builders = new Dictionary<string, Action>();
		static readonly List<SceneData> s_Loaded = new List<SceneData>();
		static readonly List<Action> s_Pending = new List<Action>();
		static SceneData s_Active, s_DontDestroy, s_Building;

		static SceneManager() { ResetScenes(); }

		public static void RegisterBuilder(string sceneName, Action build) { s_Builders[sceneName] = build; }

		public static Scene GetSceneByName(string name) { return new Scene(s_Loaded.Find(s => s.name == name)); }

		// LoadScene builds at once (the host boots with it); LoadSceneAsync at the start of the next frame.
		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			// The scene is built before this call returns, unlike Unity's LoadScene, which
			// finishes loading in the next frame.
			if (TryGetBuilder(sceneName, out var build)) Load(New(sceneName), mode, build);
		}
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			if (!TryGetBuilder(sceneName, out var build)) return null;
			var op = new AsyncOperation();
			var data = New(sceneName);
			s_Pending.Add(() => { Load(data, mode, build); op.Complete(); });
			return op;
		}

		static bool TryGetBuilder(string name, out Action build)
		{
			if (s_Builders.TryGetValue(name, out build)) return true;
			Debug.Log("Error: Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
			return false;
		}

		static SceneData New(string name) { var d = new SceneData { name = name }; s_Loaded.Add(d); return d; }

		// Single mode first unloads the other loaded scenes (the DontDestroyOnLoad objects stay).
		static void Load(SceneData data, LoadSceneMode mode, Action build)
		{
			if (mode == LoadSceneMode.Single)
			{
				s_Active = data;
				foreach (var s in s_Loaded.ToArray()) if (s != data && s.loaded) Unload(s);
			}
			var prev = s_Building;
			s_Building = data;
			EngineHost.Suspend();
			try { EngineHost.Safe(build); }
			finally { s_Building = prev; EngineHost.Resume(); }
			data.loaded = true;
		}

		static void Unload(SceneData s)
		{
			foreach (var go in s.roots.ToArray()) if (go) EngineHost.DestroyNow(go);
			s.loaded = false;
			s_Loaded.Remove(s);
			if (s_Active == s) s_Active = s_Loaded.Count > 0 ? s_Loaded[0] : Untitled();
		}

		static SceneData Untitled() { var d = New("Untitled"); d.loaded = true; return d; }

		internal static void ProcessPending()
		{
			var ops = s_Pending.ToArray();
			s_Pending.Clear();
			foreach (var op in ops) op();
		}

		internal static void ResetScenes()
		{
			s_Loaded.Clear(); s_Pending.Clear(); s_Building = null;
			s_DontDestroy = new SceneData { name = "DontDestroyOnLoad", loaded = true };
			s_Active = Untitled();
		}

		internal static void AddRoot(GameObject go, SceneData scene = null)
		{
			go.m_Scene = scene ?? s_Building ?? s_Active;
			go.m_Scene.roots.Add(go);
		}
		internal static void RemoveRoot(GameObject go) { go.m_Scene?.roots.Remove(go); go.m_Scene = null; }
		internal static void MoveToDontDestroy(GameObject root)
		{
			RemoveRoot(root);
			AddRoot(root, s_DontDestroy);
		}

		internal static List<GameObject> AllRoots()
		{
			var l = new List<GameObject>();
			foreach (var s in s_Loaded) l.AddRange(s.roots.FindAll(go => go));
			l.AddRange(s_DontDestroy.roots.FindAll(go => go));
			return l;
		}
	}
}
