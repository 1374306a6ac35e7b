using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Galmeza
{
	/// <summary>
	/// Shows a gacha view banner. Banners given while one is shown wait their turn; closing shows the next, the last close calls back.
	/// </summary>
	public class GashaInfoDialogUi : BaseDialogUi
	{
		[SerializeField] Image viewImage;

		readonly Queue<GashaViewDto> waiting = new Queue<GashaViewDto>();
		bool showing;
		Action callback;

		public void Initialize(GashaViewDto gashaView, Action onClose)
		{
			callback = onClose;
			if (showing)
			{
				waiting.Enqueue(gashaView);
				return;
			}
			Show(gashaView);
		}

		void Show(GashaViewDto gashaView)
		{
			showing = true;
			viewImage.sprite = IconManager.GetItemIcon(AssetBundleUtility.GetAssetBundlePath(AssetBundleType.gashaview, gashaView.fileName));
		}

		public void OnClickClose()
		{
			AtomSoundManager.PlaySe(SeCue.button_cancel);
			if (waiting.Count > 0)
			{
				Show(waiting.Dequeue());
				return;
			}
			showing = false;
			CloseDialog();
			if (callback != null) { callback(); }
		}
	}
}
