// Stands in for the Unity engine's assets and render components: Texture2D, Sprite, Shader, Material, Renderer,
// Camera and the Animator with its controllers. There is no GPU and there are no clips' curves: they keep their state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public sealed class Sprite : Object
	{
		// Named after the texture, so the host can tell which picture a sprite shows.
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { name = texture ? texture.name : "" }; }
	}

	public sealed class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();
		// Shaders exist by name only: Find answers the one shader object of that name.
		public static Shader Find(string name)
		{
			if (!s_Shaders.TryGetValue(name, out var s)) s_Shaders[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Material : Object
	{
		internal Dictionary<string, object> m_Props = new Dictionary<string, object>();
		public Shader shader { get; set; }
		public int renderQueue { get; set; } = -1;
		public Material(Shader shader) { this.shader = shader; name = shader ? shader.name : ""; }
		public Material(Material source)
		{
			shader = source.shader; renderQueue = source.renderQueue; name = source.name;
			m_Props = new Dictionary<string, object>(source.m_Props);
		}
		public Color color { get { return m_Props.TryGetValue("_Color", out var v) ? (Color)v : Color.white; } set { m_Props["_Color"] = value; } }
		public void SetFloat(string name, float value) { m_Props[name] = value; }
		// Shaders here define no tags.
		public string GetTag(string tag, bool searchFallbacks) { return ""; }
	}

	public class Renderer : Component
	{
		[SerializeField] Material[] m_Materials = new Material[0];
		[NonSerialized] bool m_Instanced;
		public Material sharedMaterial { get { return m_Materials.Length > 0 ? m_Materials[0] : null; } set { m_Materials = new[] { value }; m_Instanced = false; } }
		// Per-renderer copies of the shared materials, made on first use, as in Unity.
		public Material[] materials
		{
			get
			{
				if (!m_Instanced) m_Materials = Array.ConvertAll(m_Materials, m => m == null ? null : new Material(m) { name = m.name + " (Instance)" });
				m_Instanced = true;
				return (Material[])m_Materials.Clone();
			}
		}
	}
	public class MeshRenderer : Renderer { }

	public sealed class Camera : Behaviour
	{
		public bool orthographic { get; set; }
	}

	public sealed class AnimationEvent { }
	public sealed class AnimationClip : Object { }

	public class RuntimeAnimatorController : Object { }

	public class AnimatorOverrideController : RuntimeAnimatorController
	{
		readonly Dictionary<string, AnimationClip> m_Overrides = new Dictionary<string, AnimationClip>();
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public AnimationClip this[string name] { get { return m_Overrides.TryGetValue(name, out var c) ? c : null; } set { m_Overrides[name] = value; } }
	}

	// Keeps the state played and its time, moved on by Update(deltaTime) times speed.
	public sealed class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public float speed { get; set; } = 1f;
		public string CurrentState { get; private set; }
		public float CurrentTime { get; private set; }
		public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { CurrentState = stateName; CurrentTime = normalizedTime; }
		public void PlayInFixedTime(string stateName, int layer = -1, float fixedTime = 0f) { CurrentState = stateName; CurrentTime = fixedTime; }
		public void Rebind() { CurrentState = null; CurrentTime = 0f; }
		public void Update(float deltaTime) { CurrentTime += deltaTime * speed; }
	}
}
