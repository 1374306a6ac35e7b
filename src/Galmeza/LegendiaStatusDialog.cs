/*
 * Fills the legendia status dialog from a user legendia and passes its close and equip button
 * clicks on as events. Initialize sets the name, the face model and the button label. The label
 * reads as unequip when DeckManager reports the legendia as equipped, and as equip otherwise. A
 * null argument leaves the dialog as it was.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Galmeza
{
	/// <summary>
	/// A legendia's status: name, face and the equip (or unequip) button, passed on as events.
	/// </summary>
	public class LegendiaStatusDialog : BaseDialogUi
	{
		[SerializeField]
		private Text nameText;

		[SerializeField]
		private LegendiaModel legendiaModel;

		[SerializeField]
		private Text equipButtonText;

		public event Action OnClickCloseEvent;
		public event Action OnClickEquipEvent;

		public void Initialize( UserLgdDto lgd )
		{
			if ( lgd == null )
			{
				return;
			}
			nameText.text = lgd.mLegendia.name;
			legendiaModel.SetLegendia( lgd.mLegendia );
			equipButtonText.text = DeckManager.IsEquipDia( lgd )
				? TextManager.GetExternalConstxtText( "LegendiaUnequip", "外す" )
				: TextManager.GetExternalConstxtText( "LegendiaEquip", "装備する" );
		}

		public void OnClickClose()
		{
			if ( null != OnClickCloseEvent )
			{
				OnClickCloseEvent();
			}
		}

		public void OnClickEquip()
		{
			if ( null != OnClickEquipEvent )
			{
				OnClickEquipEvent();
			}
		}
	}
}
