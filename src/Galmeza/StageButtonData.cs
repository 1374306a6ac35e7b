/*
 * Fills a stage list button with the stage's title, energy cost, NEW marker and clear time, and
 * wires its reward button to a caller-supplied callback that receives the stage. The clear time is
 * shown only when the stage is cleared with a nonzero time, formatted by duration; otherwise a
 * placeholder and dimmed text colors are used.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

namespace Galmeza
{
	/// <summary>
	/// ステージ一覧にあるボタンに使うスクリプト
	/// </summary>
	public class StageButtonData : CustomMonoBehaviour
	{
		/// <summary>
		/// ステージタイトル
		/// </summary>
		[SerializeField]
		private Text stageTitleText = null;

		/// <summary>
		/// ステージが撃破出来ている時に表示するアニメーションオブジェクト
		/// </summary>
		[SerializeField]
		private GameObject clearIconObject = null;

		/// <summary>
		/// ステージが新規登場している時に表示するアニメーションオブジェクト
		/// </summary>
		[SerializeField]
		private GameObject newIconObject = null;

		/// <summary>
		/// 報酬内容を閲覧するボタン
		/// </summary>
		[SerializeField]
		private Button rewardButton;

		[SerializeField]
		private Text clearText;
		[SerializeField]
		private Text clearTime;
		[SerializeField]
		private Text Energy;

		/// <summary>
		/// 初期化
		/// </summary>
		public void Initialize(MStage stage, Action<MStage> onRewardEvent)
		{
			string title = string.Empty;
			if (stage != null)
			{
				title = stage.name;
			}

			//TOP表示
			if (stageTitleText != null)
			{
				stageTitleText.text = title;
			}
			Energy.text = stage.energy.ToString();

			//ステージ撃破NEW表示
			int seenStageId = ServerData.Get<int>("stageid_" + stage.stageId, -1);

			// With the -1 fallback, NEW stays on until the value stored under this stage's key
			// equals its ID.
			bool newFlag = !(seenStageId == stage.stageId);

			newIconObject.SetActive(newFlag);

			//クリア認定をしていたら
			if (WarsManager.IsClear(stage.stageId) && WarsManager.ClearTime(stage.stageId) != 0)
			{
				clearIconObject.SetActive(true);
				clearTime.text = duration(WarsManager.ClearTime(stage.stageId));
				clearText.color = new Color(1.0f, 1.0f, 1.0f);
				clearTime.color = new Color(1.0f, 1.0f, 1.0f);
			}
			else
			{
				clearTime.text = "--:--:--";
				clearText.color = new Color( 0.57254905f, 0.57254905f, 0.57254905f);
				clearTime.color = new Color(0.57254905f, 0.57254905f, 0.57254905f);
			}

			//報酬ボタやクリックに呼び出し側から渡された関数を登録する
			if (rewardButton != null)
			{
				// The listener captures stage and onRewardEvent, so with a null callback a tap
				// does nothing.
				rewardButton.onClick.AddListener(() =>
				{
					if (onRewardEvent != null)
					{
						onRewardEvent(stage);
					}
				});
			}
		}

		/// <summary>
		/// NEWアイコンが出ているかの切り替え
		/// </summary>
		public void SetNewFlag(bool flag)
		{
			newIconObject.SetActive(flag);
		}
		/// <summary>
		/// Splits milliseconds into hours, minutes and seconds, padding minutes and seconds to two
		/// digits while hours are unpadded and unbounded; e.g. 3723500 gives 1 hour, 2 minutes and
		/// 3 seconds, the 500 ms dropped, shown as 1:02:03.
		/// </summary>
		private string duration(long msec)
		{
			long hour = msec / (1000 * 3600);
			long min = (msec - (hour * 3600 * 1000)) / (1000 * 60);
			long sec = (msec - (hour * 3600 * 1000) - (min * 1000 * 60)) / 1000;

			string minutePad = (10 > min)? "0" : string.Empty;
			string secondPad = (10 > sec)? "0" : string.Empty;
			return hour + ":" + minutePad + min + ":" + secondPad + sec;
		}
	}

}
