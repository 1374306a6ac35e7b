/*
 * Plays a prefab effect through one Animator state named Effect. InitPrefab stores the animator
 * and clip, moves child mesh materials onto effect shaders and destroys the child named materials.
 * Awake then calls Play, which swaps the Effect clip in through an AnimatorOverrideController.
 * Init picks the male or female node for each unit and tints its materials from colorSettings, and
 * UpdateAnimation samples a fixed time and freezes the animator.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Galmeza
{
    public class SceneEffect : CustomMonoBehaviour
    {
        [SerializeField]
        private Animator anim;
        [SerializeField]
        private AnimationClip animationClip;

        /// <summary>
        /// One effect part per unit: baseNode is used for male units or when there is no
        /// femaleNode.
        /// </summary>
        [System.Serializable]
        public class EffectNode
        {
            public int unitId;
            public GameObject baseNode;
            public GameObject femaleNode;
            [System.NonSerialized]
            public List<Material> materials = new List<Material>();
        }

        [SerializeField]
        private List<EffectNode> nodes = new List<EffectNode>();

        /// <summary>
        /// Maps a character colour to a tint; Init uses the first entry with a matching colorType.
        /// </summary>
        [System.Serializable]
        public class ColorSetting
        {
            public Character.Color colorType;
            public Color color;
        }

        [SerializeField]
        private List<ColorSetting> colorSettings = new List<ColorSetting>();

        public enum EventType
        {
            None,
            PlaySE
        }

        [SerializeField]
        private List<AnimationEvent> animationEvents = new List<AnimationEvent>();

        /// <summary>
        /// Requires a child named materials, because transform.Find returns null otherwise and
        /// DestroyImmediate at the end would throw. Shaders are changed on sharedMaterial, so every
        /// renderer using the same material asset is affected.
        /// </summary>
        public void InitPrefab(Animator anim, AnimationClip animationClip)
        {
            this.anim = anim;
            this.animationClip = animationClip;
            
            Transform materialTransform = transform.Find("materials");
            MeshRenderer[] renderers = this.GetComponentsInChildren<MeshRenderer>();
            for (int i = 0, max = renderers.Length; i < max; i++)
            {
                Material material = renderers[i].sharedMaterial;
                // Standard materials go to the Add shader when the renderer name starts with add_
                // in any case, to Unlit/Texture when RenderType is Opaque or missing, and to Blend
                // otherwise. Unlit/Texture materials go to Blend.
                if (material.shader.name == "Standard")
                {
                    string renderType = material.GetTag("RenderType", false);
                    if (renderers[i].name.ToLower().StartsWith("add_"))
                    {
                        material.shader = Shader.Find("Galmeza/Effect/Add");
                    }
                    else if (renderType == "Opaque" || string.IsNullOrEmpty(renderType))
                    {
                        material.shader = Shader.Find("Unlit/Texture");
                    }
                    else
                    {
                        material.shader = Shader.Find("Galmeza/Effect/Blend");
                    }
                }
                else if (material.shader.name == "Unlit/Texture")
                {
                    material.shader = Shader.Find("Galmeza/Effect/Blend");
                }

                // カスタムマテリアルにすると3D空間が設定できなくなったのでQueueがキューを上書く
                material.renderQueue = -1;
            }

            // 削除
            DestroyImmediate(materialTransform.gameObject);
        }

        /// <summary>
        /// Plays immediately on Awake, so anim and animationClip must already be serialized on the
        /// prefab.
        /// </summary>
        public void Awake()
        {
            this.Play();
        }

        /// <summary>
        /// Units absent from maleUnitIds count as female; units absent from colors, or with a colour
        /// that has no setting, are tinted white.
        /// </summary>
        public void Init(HashSet<int> maleUnitIds, Dictionary<int, Character.Color> colors)
        {
            if (nodes.Count <= 0)
            {
                return;
            }

            for (int i = 0, max = nodes.Count; i < max; i++)
            {
                nodes[i].materials.Clear();

                GameObject currentNode = nodes[i].baseNode;
                // Nodes without a femaleNode always keep baseNode, and their active state is left
                // unchanged.
                if (nodes[i].femaleNode != null)
                {
                    bool isMale = maleUnitIds.Contains(nodes[i].unitId);
                    if (isMale)
                    {
                        currentNode.SetActive(true);
                        nodes[i].femaleNode.SetActive(false);
                    }
                    else
                    {
                        currentNode = nodes[i].femaleNode;
                        currentNode.SetActive(true);
                        nodes[i].baseNode.SetActive(false);
                    }
                }

                // With no colour settings, materials are not touched at all. Renderer.materials
                // returns per-renderer instances, so the tint does not change the shared assets.
                if (colorSettings.Count > 0)
                {
                    Character.Color colorType = Character.Color.NONE;
                    ColorSetting colorSetting = null;
                    if (colors.ContainsKey(nodes[i].unitId))
                    {
                        colorType = colors[nodes[i].unitId];
                        colorSetting = colorSettings.Find(x => x.colorType == colorType);
                    }
                    Color color = colorSetting != null ? colorSetting.color : Color.white;

                    Renderer[] renderers = currentNode.GetComponentsInChildren<Renderer>();
                    for (int j = 0, maxJ = renderers.Length; j < maxJ; ++j)
                    {
                        Material[] materials = renderers[j].materials;
                        for (int k = 0, maxK = materials.Length; k < maxK; ++k)
                        {
                            materials[k].color = color;
                        }
                    }
                }
            }
        }

        public void Play()
        {
            // Each call wraps whatever controller is current, so after the first call the new
            // override sits on top of the previous override.
            AnimatorOverrideController overrideController = new AnimatorOverrideController();
            overrideController.runtimeAnimatorController = anim.runtimeAnimatorController;
            overrideController["Effect"] = this.animationClip;
            anim.runtimeAnimatorController = overrideController;
            // Rebind lets the new controller take effect before the Effect state plays from
            // normalized time 0 on layer 0.
            anim.Rebind();
            anim.Play("Effect", 0, 0.0f);
        }

        /// <summary>
        /// Scrubs to time seconds: speed is 1 for a 0.001 second Update so the pose is evaluated,
        /// then 0 to hold it. Example: time 0.5 shows the pose at about 0.501 seconds until the
        /// next call.
        /// </summary>
        public void UpdateAnimation(float time)
        {
            anim.speed = 1.0f;
            anim.PlayInFixedTime("Effect", 0, time);
            anim.Update(0.001f);
            anim.speed = 0.0f;
        }
    }

    /// <summary>
    /// Holds a name hash and a base material; nameHash is hidden in the Inspector.
    /// </summary>
    public class SceneEffectMaterial
    {
        [HideInInspector]
        public int nameHash;
        public Material baseMaterial;
    }
}
