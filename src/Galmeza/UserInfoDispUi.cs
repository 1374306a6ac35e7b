using UnityEngine;
using UnityEngine.UI;

namespace Galmeza
{
	/// <summary>
	/// The player's gems in the header.
	/// </summary>
	public class UserInfoDispUi : MonoBehaviour
	{
		[SerializeField] private Text gemText;
		[SerializeField] private Text payGemText;

		public void UpdateUserInfo()
		{
			gemText.text = PlayerManager.UserGem.gemQuantity.ToString();
			payGemText.text = PlayerManager.UserGem.payGemQuantity.ToString();
		}
	}
}
