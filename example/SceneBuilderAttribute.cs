using System;
using Galmeza;

namespace Example
{
	/// <summary>
	/// Marks `public static void Build(GameObject root)`: the builder of a scene, which adds the
	/// objects that the scene file would hold under root (named after the scene, holding a SceneRoot).
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class SceneBuilderAttribute : Attribute
	{
		public SceneID Scene { get; private set; }

		public SceneBuilderAttribute(SceneID scene)
		{
			Scene = scene;
		}
	}
}
