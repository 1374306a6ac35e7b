using System;
using UnityEngine;
using UnityEngine.UI;

namespace Galmeza
{
	/// <summary>
	/// Asks before a draw: the series name and what the draw costs. OK chooses the draw entry on GashaUi and raises the start event.
	/// </summary>
	public class GashaConfirmDialogUi : BaseDialogUi
	{
		[SerializeField] GashaUi ui;
		[SerializeField] Text nameText;
		[SerializeField] Text messageText;
		[SerializeField] Image costIcon;
		[SerializeField] Text costText;

		GashaDrawInfoDto gashaDraw;

		public event Action OnclickGashaStartEvent;

		public void Initialize(GashaDrawInfoDto draw, string gashaName)
		{
			gashaDraw = draw;
			nameText.text = gashaName;
			messageText.text = MasterDataItem.GetItemData(draw.valueId).name + "を" + draw.valueQuantity + "消費して" + draw.drawableQuantity + "回引きますか？";
			costIcon.sprite = IconManager.GetItemIcon(IconManager.largeIconTextureAssetPath(draw.valueType, draw.valueId));
			costIcon.gameObject.SetActive(costIcon.sprite != null);
			costText.text = draw.valueQuantity.ToString();
		}

		public void OnClickGashaStart()
		{
			AtomSoundManager.PlaySe(SeCue.button_touch);
			ui.selectGashaDrawId = gashaDraw.gdid;
			CloseDialog();
			if (OnclickGashaStartEvent != null) { OnclickGashaStartEvent(); }
		}

		public void OnClickCloseDialog()
		{
			AtomSoundManager.PlaySe(SeCue.button_cancel);
			CloseDialog();
		}
	}
}
