/*
 * Runs as the "widgets" host command: builds a fresh "Widgets" root, loads sounds and the event
 * list, then runs each selected part on its own child object. Each part adds components, sets
 * their fields through Wiring, calls their methods in the order a real screen would, fakes taps by
 * invoking onClick, and appends what it sees to the shared report list. Event handlers registered
 * by the parts also write to that list. Run returns the object tree followed by one "report:" line
 * per entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galmeza;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	/// <summary>
	/// `widgets [chapters stages legendia passive effect push misc]`: places controls of screens this build lacks under a
	/// "Widgets" root, feeds them the server's data, calls their methods as their screens would and shows them;
	/// "report:" lines tell what the screen cannot show.
	/// </summary>
	public static class Widgets
	{
		/// <summary>
		/// Recreated at the start of each Run; every part and every handler registered by a part
		/// appends to it.
		/// </summary>
		static List<string> report;

		[HostCommand("widgets")]
		public static string Run(string args)
		{
			// Removes the previous run's root so that repeated runs do not stack their objects.
			UnityEngine.Object.DestroyImmediate(GameObject.Find("Widgets"));
			var root = new GameObject("Widgets");
			report = new List<string>();
			AtomSoundManager.LoadSe(SeCueSheet.Common, true);
			// Chapters and Stages read WarsManager.EventList, so the event request goes out and is
			// settled before any part runs.
			WarsManager.RequestShowEvent(null);
			Host.Settle();
			foreach (Action<GameObject> part in new Action<GameObject>[] { Chapters, Stages, Legendia, Passive, Effect, Push, Misc }) {
				// No arguments runs every part; otherwise each space-separated word must equal a
				// part's lowercased method name, so "stages misc" runs Stages and Misc, while
				// "Stages" runs nothing.
				if (args.Length == 0 || args.Split(' ').Contains(part.Method.Name.ToLower())) {
					part(Wiring.Child(root, part.Method.Name));
				}
			}
			Host.Settle();
			// With an empty report the result still ends in a single "report: " line.
			return Host.ShowTree(root) + "\nreport: " + string.Join("\nreport: ", report);
		}

		static void Chapters(GameObject parent)
		{
			// Loads each event chapter's small banner before the frame builds its buttons.
			Load(WarsManager.EventList.Select(e => AssetBundleUtility.GetAssetBundlePath(AssetBundleType.warsbanner, "s/banner_small_" + e.chapterId)));
			GameObject prefab = Wiring.Child(parent, "ChapterButton");
			prefab.AddComponent<Button>();
			ChapterButtonData template = prefab.AddComponent<ChapterButtonData>();
			Wiring.Set(template, "banner", Wiring.Add<Image>(prefab, "Banner").gameObject);
			ChapterSelectFrame frame = parent.AddComponent<ChapterSelectFrame>();
			// The template is never initialized, so its chapter id, reported as "no data", shows
			// what an unassigned button returns.
			Wiring.Fill(template);
			Wiring.Set(frame, "chapterObjectPrefab", prefab);
			// The tap handler reports the chapter and deck of the tapped button and the last sound
			// effect played.
			Wiring.Fill(frame).OnClickChapterButtonEvent = d => report.Add("tapped chapter " + d.GetChapterId() + " deck " + d.GetDeckId() + ", " + CriAtom.PlayedSe.Last());
			frame.Initialize(WarsManager.EventList);
			frame.Initialize(WarsManager.EventList);
			Host.Settle();
			ChapterButtonData[] buttons = parent.GetComponentsInChildren<ChapterButtonData>();
			report.Add(buttons.Length + " chapters " + string.Join(",", buttons.Select(b => b.GetChapterId() + "/deck " + b.GetDeckId())) + ", no data " + template.GetChapterId());
			// Invoking onClick stands in for a tap on the first chapter button, and is skipped
			// when no buttons exist.
			if (buttons.Length > 0) {
				buttons[0].GetComponent<Button>().onClick.Invoke();
			}
		}

		static void Stages(GameObject parent)
		{
			// Needs a first chapter; with no events this part adds nothing.
			if (WarsManager.EventList.Count == 0) {
				return;
			}
			List<MStage> stages = MasterDataStage.GetAllData().FindAll(s => s.chapterId == WarsManager.EventList[0].chapterId);
			// Stores the chapter's last stage id under "stageid_" plus that id; for stages 101 to
			// 105 the key is "stageid_105".
			ServerData.RequestAddData("stageid_" + stages.Last().stageId, stages.Last().stageId);
			foreach (MStage stage in stages) {
				StageButtonData button = Wiring.Add<StageButtonData>(parent, "StageButton_" + stage.stageId);
				// ClearIconObject and, below, ClearTime are children that Wiring.Add's Fill
				// created from the button's fields; Find needs exactly those names.
				button.transform.Find("ClearIconObject").gameObject.SetActive(false);
				button.Initialize(stage, s => report.Add("reward of stage " + s.stageId));
				// A red channel below 1 is reported as grey, e.g. 0.5; a full 1 is reported as
				// white.
				report.Add(button.name + " time " + (button.transform.Find("ClearTime").GetComponent<Text>().color.r < 1f ? "grey" : "white"));
				MovieButtonData movie = Wiring.Add<MovieButtonData>(parent, "MovieButton_" + stage.stageId);
				movie.transform.Find("ClearIconObject").gameObject.SetActive(false);
				movie.Initialize(stage);
			}
			// Taps the reward button of the first stage button, which should reach the callback
			// above as "reward of stage N".
			parent.GetComponentInChildren<StageButtonData>().transform.Find("RewardButton").GetComponent<Button>().onClick.Invoke();
		}

		static void Legendia(GameObject parent)
		{
			// Loads each owned legendia's texture and emblem before the icons are made.
			Load(DeckManager.GetAllUserLegendia().SelectMany(l => new[] { LegendiaSpritManager.GetTextureAssetPath(l.mLegendia.lgdId), GalmezaLogoManager.GetGalmezaEmblemAssetPath(l.mLegendia.sid) }));
			GameObject template = Wiring.Child(parent, "LegendiaIcon");
			// The template icon is filled first, and its own OnClick then becomes the Button's
			// listener.
			template.AddComponent<Button>().onClick.AddListener(Wiring.Fill(template.AddComponent<LegendiaIcon>()).OnClick);
			LegendiaBrowseIconManager manager = parent.AddComponent<LegendiaBrowseIconManager>();
			Wiring.Set(manager, "legendiaIconObject", template);
			manager.OnClickLegendiaIconEvent = l => report.Add("tapped " + l.mLegendia.name);
			manager.Load();
			manager.Load();
			manager.Initialize();
			Host.Settle();
			LegendiaIcon icon = parent.GetComponentInChildren<LegendiaIcon>();
			if (icon != null) {
				icon.GetComponent<Button>().onClick.Invoke();
			}
		}

		// The player's cards against the other passive cards, the first enemy at hp 0.
		static void Passive(GameObject parent)
		{
			BattleManager.ClearBattleUnits();
			// Keeps every master card the player owns (uid nonzero) or that has a passive; owned
			// cards become players and the rest become enemies.
			foreach (UserCardDto card in MasterDataCard.GetAllData().Select(m => DeckManager.GetUserCardDataFromId(m.cid)).Where(c => c.tUserCard.uid != 0 || c.mCard.psvId != 0)) {
				var side = card.tUserCard.uid != 0 ? BattleUnit.UnitType.PLAYER : BattleUnit.UnitType.ENEMY;
				// Only the first enemy added gets hp 0: with enemy cards A then B, A has hp 0 and
				// B its master hp.
				int hp = side == BattleUnit.UnitType.ENEMY && BattleManager.GetBattleUnits(side).Count == 0 ? 0 : card.mCard.hp;
				BattleManager.AddBattleUnit(new BattleUnit { unitType = side, hp = hp, battleCard = new BattleUnit.BattleCard { card = card } });
			}
			var effects = new[] { PassiveSkill.Effect.NODAMAGE_EXCEPT_COMBO, PassiveSkill.Effect.CRITICAL_ELEMENT, PassiveSkill.Effect.DAMAGE_ELEMENT };
			// Formats the three effects with the passive effect ids that get returns, e.g.
			// "CRITICAL_ELEMENT=[3,7] ...".
			Func<Func<PassiveSkill.Effect, List<MPassiveEffect>>, string> describeEffects = get => string.Join(" ", effects.Select(e => e + "=[" + string.Join(",", get(e).Select(p => p.psvEffectId)) + "]"));
			foreach (var side in new[] { BattleUnit.UnitType.PLAYER, BattleUnit.UnitType.ENEMY }) {
				foreach (BattleUnit unit in BattleManager.GetBattleUnits(side).Where(u => u.battleCard.card.mCard.psvId != 0)) {
					// One line per unit that has a passive, then one summary line for the whole
					// side.
					report.Add(side + " " + unit.battleCard.card.mCard.cid + " hp " + unit.hp + ": " + describeEffects(e => PassiveSkill.GetEffects(unit, e)));
				}
				report.Add(side + " side: " + describeEffects(e => PassiveSkill.GetEffects(side, e)));
			}
		}

		static void Effect(GameObject parent)
		{
			// Unity runs Awake and OnEnable of components added to an inactive object only on
			// activation, so the fields set below are in place when the object turns active again.
			parent.SetActive(false);
			Animator animator = parent.AddComponent<Animator>();
			animator.runtimeAnimatorController = new RuntimeAnimatorController();
			SceneEffect effect = parent.AddComponent<SceneEffect>();
			Wiring.Set(effect, "anim", animator);
			var clip = new AnimationClip { name = "effect_clip" };
			Wiring.Set(effect, "animationClip", clip);
			Wiring.Set(effect, "nodes", new List<SceneEffect.EffectNode> {
				new SceneEffect.EffectNode { unitId = 1, baseNode = Node(parent, "Unit1_Male"), femaleNode = Node(parent, "Unit1_Female") },
				new SceneEffect.EffectNode { unitId = 2, baseNode = Node(parent, "add_Unit2") },
			});
			// Only RED has a colour setting.
			Wiring.Set(effect, "colorSettings", new List<SceneEffect.ColorSetting> { new SceneEffect.ColorSetting { colorType = Character.Color.RED, color = new Color(1f, 0f, 0f, 1f) } });
			Wiring.Child(parent, "materials");
			parent.SetActive(true);
			// Reports each renderer's first material colour after Init, as name=colour.
			effect.Init(new HashSet<int> { 2 }, new Dictionary<int, Character.Color> { { 1, Character.Color.RED }, { 2, Character.Color.BLUE } });
			report.Add("tints " + string.Join(" ", parent.GetComponentsInChildren<MeshRenderer>().Select(r => r.name + "=" + r.materials[0].color)));
			effect.UpdateAnimation(0.5f);
			// The cast requires the animator's controller to be an AnimatorOverrideController by
			// now; the line reports the state, the clip under "Effect", the time and the speed
			// after UpdateAnimation(0.5f).
			report.Add(animator.CurrentState + " plays " + ((AnimatorOverrideController)animator.runtimeAnimatorController)["Effect"].name + ", held at " + animator.CurrentTime + " speed " + animator.speed);
			effect.InitPrefab(animator, clip);
			// Shader names are read again after InitPrefab to show what it changed.
			report.Add("shaders " + string.Join(" ", parent.GetComponentsInChildren<MeshRenderer>().Select(r => r.name + "=" + r.sharedMaterial.shader.name)));
			var param = ScriptableObject.CreateInstance<SceneAnimationParam>();
			param.femaleAnimation = new AnimationClip { name = "female" };
			param.maleAnimation = new AnimationClip { name = "male" };
			// Reports by name which of the two clips GetBaseAnimation returns.
			report.Add("base animation " + param.GetBaseAnimation().name);
		}

		static GameObject Node(GameObject parent, string name)
		{
			GameObject node = Wiring.Child(parent, name);
			// Each node gets its own new material, so a tint on one node does not reach the
			// others.
			node.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard"));
			return node;
		}

		static void Push(GameObject parent)
		{
			report.Add("push at start " + PushState());
			Type push = typeof(Boot).Assembly.GetType("Galmeza.PushManager");
			// the program sends the login, account, hero power and notification ones itself
			push.GetMethod("SendLaunchEvent").Invoke(null, null);
			// Deactivating the manager's object and reading the state again shows what stopping it
			// changes; the object is then reactivated for later runs.
			GameObject manager = ((Component)UnityEngine.Object.FindObjectOfType(push)).gameObject;
			manager.SetActive(false);
			report.Add("push stopped " + PushState());
			manager.SetActive(true);
		}

		static string PushState()
		{
			GrowthPush push = GrowthPush.GetInstance();
			// One line with the start flag, token environment, badge clearing, tracked events and
			// tags as key=value pairs.
			return "started " + Growthbeat.GetInstance().Started + " token " + push.TokenEnvironment + " badge clears " + push.BadgeClears
				+ " events [" + string.Join(",", push.TrackedEvents) + "] tags [" + string.Join(",", push.Tags.Select(t => t.Key + "=" + t.Value)) + "]";
		}

		static void Misc(GameObject parent)
		{
			string asset = MasterDataAssetList.GetRandomCardAssetData().includeAssets[0].assetName;
			// The asset is loaded under its lowercased name, while Init below receives the name as
			// stored.
			Load(new[] { asset.ToLower() });
			GameObject illustObject = Wiring.Child(parent, "ProgressCardIllust");
			illustObject.AddComponent<Animator>();
			var alphaMask = new Material(Shader.Find("UI/Default"));
			ProgressCardIllust illust = illustObject.AddComponent<ProgressCardIllust>();
			Wiring.Set(illust, "alphaMask", alphaMask);
			Wiring.Fill(illust).Init(asset);
			// True when the illust's Image carries a material other than the alphaMask instance
			// that was passed in.
			report.Add("illust own material " + (illustObject.GetComponentInChildren<Image>().material != alphaMask));

			PurchaseDialogUi dialog = Wiring.Add<PurchaseDialogUi>(parent, "PurchaseDialog");
			dialog.OnClickPurchaseEvent += () => report.Add("purchase event");
			dialog.OpenDialog();
			dialog.Initialize();
			// Skip(1) drops the dialog's own transform, which GetComponentsInChildren returns
			// first, leaving only its descendants.
			report.Add("purchase dialog shows " + string.Join(",", dialog.GetComponentsInChildren<Transform>().Skip(1).Select(t => t.name)));
			// A purchase tap should add "purchase event" through the handler above; the dialog is
			// then closed and IsOpen shows the result.
			dialog.OnClickPurchase();
			dialog.OnClickClose();
			report.Add("purchase dialog open " + dialog.IsOpen);

			BgTouchSoundUi bg = Wiring.Add<BgTouchSoundUi>(parent, "BgTouch");
			// The count before the tap, so the difference is the number of sound effects that
			// OnClickBg played.
			int played = CriAtom.PlayedSe.Count;
			bg.OnClickBg();
			report.Add("background tap keeps " + bg.seCue + ", SE played " + (CriAtom.PlayedSe.Count - played));
			Host.Settle();
			illustObject.SetActive(false);
			Host.Settle();
			// Unity's == treats a destroyed component as null, so this shows whether disabling the
			// object destroyed the illust.
			report.Add("illust after disable " + (illust == null ? "removed" : "kept"));
		}

		static void Load(IEnumerable<string> paths)
		{
			// The loading coroutine runs on the SceneChangeManager singleton, and Settle follows
			// so callers find the assets loaded.
			SingletonMonoBehaviour<SceneChangeManager>.Instance.StartCoroutine(ResourceManager.LoadAssets(paths.ToArray()));
			Host.Settle();
		}
	}
}
