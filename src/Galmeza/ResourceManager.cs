using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Galmeza
{
	/// <summary>
	/// Loads assets by their asset bundle path and answers them. There is no art: a loaded path
	/// yields a blank placeholder texture named after the path. The resource type and version
	/// come from the settings file.
	/// </summary>
	public static class ResourceManager
	{
		/// <summary>Where resources come from.</summary>
		public enum Type
		{
			[Label("Master")]
			MASTER,
			[Label("Trunk")]
			TRUNK,
			[Label("Version")]
			VERSION
		}

		const int PlaceholderSize = 64;

		static readonly Dictionary<string, Texture2D> assets = new Dictionary<string, Texture2D>();

		/// <summary>True while a LoadAssets is loading (placeholders load at once, within the call's first step).</summary>
		public static bool isLoadingAsync { get; private set; }

		public static IEnumerator LoadAssets(string[] paths, Action onComplete = null)
		{
			isLoadingAsync = true;
			foreach (string path in paths) {
				if (!string.IsNullOrEmpty(path) && !assets.ContainsKey(path)) {
					Texture2D texture = new Texture2D(PlaceholderSize, PlaceholderSize);
					texture.name = path;
					assets[path] = texture;
				}
			}
			isLoadingAsync = false;
			if (onComplete != null) {
				onComplete();
			}
			yield break;
		}

		/// <summary>The loaded asset at path as T (Texture2D or Sprite), or null when not loaded.</summary>
		public static T GetAsset<T>(string path) where T : UnityEngine.Object
		{
			Texture2D texture;
			if (path == null || !assets.TryGetValue(path, out texture)) {
				return null;
			}
			if (typeof(T) == typeof(Sprite)) {
				Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(.5f, .5f));
				sprite.name = path;
				return sprite as T;
			}
			return texture as T;
		}

		public static void UnloadAssets()
		{
			assets.Clear();
		}

		public static Type GetResourceType()
		{
			string label = Api.Current.resourceType;
			foreach (Type type in Enum.GetValues(typeof(Type))) {
				if (LabelAttribute.GetLabel(type) == label) {
					return type;
				}
			}
			return Type.VERSION;
		}

		public static string GetResourceVersion()
		{
			return Api.Current.resourceVersion ?? string.Empty;
		}
	}
}
