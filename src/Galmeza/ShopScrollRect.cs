/*
 * Extends ScrollRect so that a shop entry pressed inside it can tell a scroll from a tap.
 * ShopItemData registers itself on pointer down and a drag marks it as dragged. When the drag
 * ends, a release that is still over that entry and within 30 pixels of the drag start is passed
 * to its PressEvent.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Galmeza
{
	//==================================================
	//ショップスクロールビュー.
	//==================================================
	public class ShopScrollRect : ScrollRect
	{
		// プッシュイベント
		private ShopItemData pushItemData;
		public ShopItemData PushItemData
		{
			set
			{
				pushItemData = value;
			}
		}

		//プッシュした場所
		private Vector2 dragStartPos;

		/// <summary>
		/// ドラッグ開始
		/// </summary>
		/// <param name="eventData">Event data.</param>
		public override void OnBeginDrag(PointerEventData eventData)
		{
			base.OnBeginDrag(eventData);

			if (pushItemData != null)
			{
				pushItemData.IsDrag = true;
				// The position is stored only when an entry was pressed, for the distance check
				// when the drag ends.
				dragStartPos = eventData.position;
			}
		}

		/// <summary>
		/// ドラッグ終了
		/// </summary>
		public override void OnEndDrag(PointerEventData eventData)
		{
			base.OnEndDrag(eventData);

			if (pushItemData != null)
			{
				List<GameObject> list = eventData.hovered;
				for (int i = 0, len = list.Count; i < len; ++i)
				{
					if (list[i] == pushItemData.gameObject)
					{
						// For example, a release 20 px from the drag start counts as a press and
						// one 40 px away does not; either way the loop stops once the entry is
						// found.
						if (Vector2.Distance(dragStartPos, eventData.position) < 30f)
						{
							pushItemData.PressEvent();
						}
						break;
					}
				}
			}
			// Cleared after every drag so that a later drag does not act on an old entry.
			pushItemData = null;
		}
	}
}
