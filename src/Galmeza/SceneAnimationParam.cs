/*
 * Asset describing one scene animation: male and female clips, flags, an effect prefab, optional
 * nested scene animations, and lists of unit and weapon slots, each slot tagged with a prefab
 * type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Galmeza
{
	public class SceneAnimationParam : ScriptableObject
	{
		[Serializable]
		public struct UnitParam
		{
			public UnitPrefabType type;
			public int id;
			public UnitModelAccessor prefab;
			public bool isFixMaleMotion;
			public bool isFixUnitFemale;
		}

		/// <summary>
		/// None is 0, so a new UnitParam starts with type None.
		/// </summary>
		public enum UnitPrefabType
		{
			None = 0,
			Main,
			Target,
			Fixed,
		}

		[Serializable]
		public struct WeaponParam
		{
			public WeaponPrefabType type;
			public int unitId;
			public WeaponModelAccessor prefab;
		}

		public enum WeaponPrefabType
		{
			None = 0,
			Fixed,
			Select,
		}

		public AnimationClip maleAnimation;
		public AnimationClip femaleAnimation;
		public bool isRobotAnimation;
		public bool isMultiSceneAnimation;
		public SceneEffect sceneEffectPrefab;
		public List<SceneAnimationParam> multiSceneAnimations = new List<SceneAnimationParam>();
		public List<UnitParam> unitParams = new List<UnitParam>();
		public List<WeaponParam> weaponParams = new List<WeaponParam>();


		public AnimationClip GetBaseAnimation()
		{
			// Prefers the male clip, falls back to the female one, and returns null when neither
			// is set.
			return maleAnimation != null ? maleAnimation : femaleAnimation;
		}
	}
}
