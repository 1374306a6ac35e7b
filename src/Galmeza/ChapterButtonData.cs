/*
 * Holds one chapter banner button's event data, shows its banner sprite and a remaining-time
 * label, and answers chapter and deck ID queries from that data. Initialize must run first; until
 * then both ID getters return 0.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Galmeza
{
	/// <summary>
	/// ステージ一覧にあるボタンに使うスクリプト
	/// あちこちに情報が埋め込まれるのでDto化する
	/// タップされた情報を更にオブジェクトにチェーンしている
	/// </summary>
	public class ChapterButtonData : CustomMonoBehaviour 
	{
		/// <summary>
		/// ステージバナー
		/// </summary>
		[SerializeField]
		private GameObject banner = null;

		/// <summary>
		/// ステージの終了期限
		/// </summary>
		[SerializeField]
		private Text closeTime = null;


		/// <summary>
		/// バナーなどの情報を渡す為のDTO
		/// </summary>
		private EventDto eventData;
		public EventDto EventData { get { return eventData; } }

		/// <summary>
		/// 初期化
		/// </summary>
		public void Initialize(EventDto eventData, Sprite sprite)
		{
			this.eventData = eventData;

			banner.GetComponent<Image>().sprite = sprite;


			// An endTime of 0 means no deadline, so the label is hidden and emptied and no earlier
			// text remains on it.
			if (eventData.endTime != 0)
			{
				closeTime.gameObject.SetActive(true);
				closeTime.text = "残り期間" + CommonLib.LimitDuration(eventData.endTime);
			}
			else
			{
				closeTime.gameObject.SetActive(false);
				closeTime.text = string.Empty;
			}

		}

		/// <summary>
		/// 自身のチャプターIDを返却する。
		/// </summary>
		/// <returns></returns>
		public int GetChapterId()
		{
			if (eventData == null)
			{
				return 0;
			}
			
			if (eventData.mChapter == null)
			{
				Debug.Log("EventDtoにMChapterが無い");
				return 0;
			}

			return eventData.mChapter.chapterId;
		}

		/// <summary>
		/// 自身のチャプターIDからデッキIDを返却する。
		/// </summary>
		/// <returns></returns>
		public int GetDeckId()
		{
			if ( eventData == null )
			{
				return 0;
			}

			// The deck lookup goes through GetChapterId, so when mChapter is missing WarsManager
			// is asked for chapter ID 0.
			return WarsManager.GetChapterDeckId( GetChapterId() );
		}
	}

}
