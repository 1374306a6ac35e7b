using UnityEngine;
using UnityEngine.UI;

namespace Galmeza
{
	/// <summary>
	/// A gacha series button: name, icon (child "GashaIcon") and the new badge, shown until the series is first tapped
	/// (the tap stores the server key gasha_gsid_N).
	/// </summary>
	public class GashaButtonData : CustomMonoBehaviour
	{
		[SerializeField] Text nameText;
		[SerializeField] Image gashaIcon;
		[SerializeField] GameObject newIcon;

		GashaInfoDto gashaInfo;

		public void Initialize(GashaInfoDto info, int showGashaId)
		{
			gashaInfo = info;
			nameText.text = info.name;
			gashaIcon.sprite = GashaLogoManager.GetGashaBanner(GashaLogoManager.gashaButtonIconTextureAssetPath(info.gsid));
			newIcon.SetActive(isNewItem());
		}

		/// <summary>まだ押されていないシリーズか</summary>
		public bool isNewItem()
		{
			return ServerData.Get<int>("gasha_gsid_" + gashaInfo.gsid, 0) != gashaInfo.gsid;
		}

		public void turnOffNewIcon()
		{
			newIcon.SetActive(false);
		}
	}
}
