/*
 * Fills a list button with a stage's title, a NEW marker and a clear marker. A null stage leaves
 * the title empty and changes neither marker.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Galmeza
{
	/// <summary>
	/// チャプター一覧にあるボタンに使うスクリプト
	/// </summary>
	public class MovieButtonData : CustomMonoBehaviour
	{
		/// <summary>
		/// ステージタイトル
		/// </summary>
		[SerializeField]
		private Text stageTitleText = null;

		/// <summary>
		/// ステージが新規登場している時に表示するアニメーションオブジェクト
		/// </summary>
		[SerializeField]
		private GameObject newIconObject = null;

		/// <summary>
		/// ステージが撃破出来ている時に表示するアニメーションオブジェクト
		/// </summary>
		[SerializeField]
		private GameObject clearIconObject = null;

		/// <summary>
		/// 初期化
		/// </summary>
		public void Initialize(MStage stage)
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

			if (stage == null)
			{
				return;
			}

			//ステージ撃破NEW表示
			int seenStageId = ServerData.Get<int>("stageid_" + stage.stageId, -1);

			// With the -1 fallback, NEW shows unless the value stored under "stageid_" plus the ID
			// equals that ID; for stage 12, key stageid_12 holding 12 hides it.
			bool newFlag = !(seenStageId == stage.stageId);

			newIconObject.SetActive(newFlag);

			//クリア認定をしていたら
			if (WarsManager.IsClear(stage.stageId))
			{
				clearIconObject.SetActive(true);
			}
		}

		/// <summary>
		/// NEWアイコンが出ているかの切り替え
		/// </summary>
		public void SetNewFlag(bool flag)
		{
			newIconObject.SetActive(flag);
		}
	}

}
