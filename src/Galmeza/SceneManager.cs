using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Collections.Generic;

namespace Galmeza
{
	/// <summary>
	/// Loads, shows and hides scenes by SceneID over the engine's scene manager. A scene's root
	/// object is named after its SceneID label and holds a SceneRoot.
	/// </summary>
	public static class SceneManager
	{
		static readonly Dictionary<SceneID, GameObject> loadedScenes = new Dictionary<SceneID, GameObject>();

		static readonly List<KeyValuePair<string, AsyncOperation>> loadings = new List<KeyValuePair<string, AsyncOperation>>();

		/// <summary>The scene shown last.</summary>
		public static SceneID CurrentSceneId { get; private set; }

		/// <summary>True while a scene load is on its way (one whose scene the engine still knows).</summary>
		public static bool ChangingScene {
			get {
				loadings.RemoveAll(x => x.Value.isDone || !UnityEngine.SceneManagement.SceneManager.GetSceneByName(x.Key).IsValid());
				return 0 < loadings.Count;
			}
		}

		/// <summary>
		/// Loads the scene; with single every other scene (except objects kept across loads) is
		/// unloaded first. onLoaded runs once the scene's objects exist.
		/// </summary>
		public static void ChangeScene(SceneID sceneId, bool single, Action onLoaded)
		{
			if (single) {
				loadedScenes.Clear();
			}
			Load(sceneId, single ? LoadSceneMode.Single : LoadSceneMode.Additive, onLoaded);
		}

		/// <summary>Loads the scene beside the ones already loaded.</summary>
		public static void LoadAdditive(SceneID sceneId, Action onLoaded)
		{
			Load(sceneId, LoadSceneMode.Additive, onLoaded);
		}

		static void Load(SceneID sceneId, LoadSceneMode mode, Action onLoaded)
		{
			string sceneName = LabelAttribute.GetLabel(sceneId);
			AsyncOperation operation = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(sceneName, mode);
			if (operation == null) {
				return;
			}
			loadings.Add(new KeyValuePair<string, AsyncOperation>(sceneName, operation));
			operation.completed += (op) => {
				GameObject root = FindRoot(sceneName);
				if (root != null) {
					loadedScenes[sceneId] = root;
				}
				CurrentSceneId = sceneId;
				if (onLoaded != null) {
					onLoaded();
				}
			};
		}

		/// <summary>Shows or hides a loaded scene (it stays loaded).</summary>
		public static void SetActive(SceneID sceneId, bool active)
		{
			if (IsLoadedScene(sceneId)) {
				loadedScenes[sceneId].SetActive(active);
				if (active) {
					CurrentSceneId = sceneId;
				}
			}
		}

		public static bool IsLoadedScene(SceneID sceneId)
		{
			GameObject root;
			return loadedScenes.TryGetValue(sceneId, out root) && root != null;
		}

		/// <summary>The root object of a loaded scene, found by the scene's name, shown or hidden.</summary>
		public static GameObject FindSceneObject(string sceneName)
		{
			foreach (var pair in loadedScenes) {
				if (pair.Value != null && pair.Value.name == sceneName) {
					return pair.Value;
				}
			}
			return FindRoot(sceneName);
		}

		static GameObject FindRoot(string sceneName)
		{
			Scene scene = UnityEngine.SceneManagement.SceneManager.GetSceneByName(sceneName);
			if (!scene.isLoaded) {
				return null;
			}
			foreach (GameObject go in scene.GetRootGameObjects()) {
				if (go != null && go.name == sceneName && go.GetComponent<SceneRoot>() != null) {
					return go;
				}
			}
			return null;
		}
	}
}
