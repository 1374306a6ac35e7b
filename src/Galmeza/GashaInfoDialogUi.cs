/*
 * Loads a banner sprite from the gashaview bundle by file name, and keeps the onClose action until
 * the close button runs it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Galmeza
{
	/// <summary>
	/// Shows a gacha view banner; closing it calls back.
	/// </summary>
	public class GashaInfoDialogUi : BaseDialogUi
	{
		[SerializeField] Image viewImage;

		Action callback;

		public void Initialize(GashaViewDto gashaView, Action onClose)
		{
			callback = onClose;
			viewImage.sprite = IconManager.GetItemIcon(AssetBundleUtility.GetAssetBundlePath(AssetBundleType.gashaview, gashaView.fileName));
		}

		public void OnClickClose()
		{
			AtomSoundManager.PlaySe(SeCue.button_cancel);
			CloseDialog();
			// A null onClose is allowed and skipped.
			if (callback != null) { callback(); }
		}
	}
}
