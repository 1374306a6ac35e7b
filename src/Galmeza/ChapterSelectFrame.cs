/*
 * Builds the scrollable list of chapter buttons from a list of events, one clone of a template
 * prefab per event, and forwards button taps to OnClickChapterButtonEvent. Initialize first
 * destroys every button it made before, tracked in createChapterList, then fills chapterArea again
 * and moves the scroll to its right end. DestoryAllObject can also be called alone to empty the
 * list.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Galmeza
{
	/// <summary>
	/// ステージ選択
	/// </summary>
	public class ChapterSelectFrame : CustomMonoBehaviour
	{
		/// <summary>
		/// 実体化するプレハブ
		/// </summary>
		[SerializeField]
		private GameObject chapterObjectPrefab = null;

		/// <summary>
		/// 実体を収める場所
		/// </summary>
		[SerializeField]
		private Transform chapterArea = null;

		/// <summary>
		/// 初期位置等を設定する為に必要なScrollRect
		/// </summary>
		[SerializeField]
		private ScrollRect scrollRect = null;

		/// <summary>
		/// Receives the tapped button's data, both from the per-button listeners and from
		/// OnClickChapterButton.
		/// </summary>
		public Action<ChapterButtonData> OnClickChapterButtonEvent;

		/// <summary>
		/// すべてDestroyするために必要
		/// </summary>
		private List<GameObject> createChapterList = new List<GameObject>();

		/// <summary>
		/// 初期表示
		/// </summary>
		public void Initialize(List<EventDto> eventList)
		{
			// A null list counts as empty, so old buttons are still removed and no new ones are
			// made.
			int count = 0;

			if (eventList != null)
			{
				count = eventList.Count;
			}

			DestoryAllObject();

			if (chapterObjectPrefab != null && chapterArea != null)
			{
				// The template is hidden so only its clones appear; each clone is activated on its
				// own below.
				chapterObjectPrefab.SetActive(false);

				for (int i = 0; i < count; ++ i)
				{
					// ロボショップはスキップ
					if (eventList[i].chapterId == 201)
					{
						continue;
					}

					//プレファブを生成していく
					GameObject chapterObject = GameObject.Instantiate(chapterObjectPrefab);

					chapterObject.transform.SetParent(this.chapterArea.transform);
					chapterObject.transform.localScale = Vector3.one;
					chapterObject.transform.localPosition = Vector3.one;

					chapterObject.SetActive(true);

					//バナー画像取得
					Sprite sprite = null;
					string path = AssetBundleUtility.GetAssetBundlePath(AssetBundleType.warsbanner, "s" + "/" + "banner_small_" + eventList[i].chapterId);
					Texture2D tex = ResourceManager.GetAsset<Texture2D>(path);
					// If no banner texture is found, sprite stays null and the button is
					// initialized with a null sprite.
					if (tex != null)
					{
						sprite = Sprite.Create(tex, new Rect(0.0f, 0.0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));
					}

					//生成したオブジェクトのスクリプトを取得
					ChapterButtonData data = chapterObject.GetComponent<ChapterButtonData>();
					data.Initialize(eventList[i], sprite);
					// data is declared inside the loop, so each lambda captures its own button and
					// reports that button's ChapterButtonData.
					data.GetComponent<Button>().onClick.AddListener(() =>
					{
						 AtomSoundManager.PlaySe(SeCue.button_scroll);
						if (OnClickChapterButtonEvent != null)
						{
							OnClickChapterButtonEvent(data);
						}
					});

					createChapterList.Add(chapterObject);
				}
			}

			// A value of 1 is the right edge of the horizontal scroll range.
			scrollRect.horizontalNormalizedPosition = 1;
		}

		//生成物の全削除
		public void DestoryAllObject()
		{
			foreach (GameObject obj in createChapterList)
			{
				GameObject.Destroy(obj);
			}

			createChapterList.Clear();
		}


		/// <summary>
		/// ボタンが押された時のイベント
		/// </summary>
		public void OnClickChapterButton(ChapterButtonData data)
		{
			if (OnClickChapterButtonEvent != null)
			{
				OnClickChapterButtonEvent(data);
			}
		}
	}

}
