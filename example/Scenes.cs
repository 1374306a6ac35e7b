using System;
using System.Linq;
using System.Reflection;
using Galmeza;
using UnityEngine;

namespace Example
{
	/// <summary>Registers each SceneID's [SceneBuilder] (an empty scene where there is none) and the boot scene.</summary>
	public static class Scenes
	{
		public const string BootSceneName = "Boot";

		public static void RegisterAll()
		{
			var builders = typeof(Scenes).Assembly.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Public | BindingFlags.Static))
				.Where(m => m.IsDefined(typeof(SceneBuilderAttribute))).ToDictionary(m => m.GetCustomAttribute<SceneBuilderAttribute>().Scene);
			foreach (SceneID id in Enum.GetValues(typeof(SceneID))) {
				string name = LabelAttribute.GetLabel(id);
				MethodInfo method;
				builders.TryGetValue(id, out method);
				if (id != SceneID.None) {
					UnityEngine.SceneManagement.SceneManager.RegisterBuilder(name, () => Build(name, root => method?.Invoke(null, new object[] { root })).SetActive(true));
				}
			}
			UnityEngine.SceneManagement.SceneManager.RegisterBuilder(BootSceneName, () => {
				GameObject root = Build(BootSceneName, BootScene.Build);
				UnityEngine.Object.DontDestroyOnLoad(root);
				root.SetActive(true);
			});
		}

		/// <summary>The root (named after the scene, with a SceneRoot) is built inactive and shown by the caller, so Awake runs once every field is set.</summary>
		static GameObject Build(string sceneName, Action<GameObject> build)
		{
			var root = new GameObject(sceneName);
			root.SetActive(false);
			root.AddComponent<SceneRoot>();
			build(root);
			return root;
		}
	}
}
