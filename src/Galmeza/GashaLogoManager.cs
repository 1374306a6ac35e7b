using UnityEngine;

namespace Galmeza
{
	/// <summary>
	/// Asset paths of a gacha series' banner and button icon, and the banner sprite once loaded.
	/// </summary>
	public static class GashaLogoManager
	{
		/// <summary>目玉バナーのパス</summary>
		public static string largeBannerTextureAssetPath(int gsid)
		{
			return AssetBundleUtility.GetAssetBundlePath(AssetBundleType.gashabanner, "gasha_banner_" + gsid);
		}

		/// <summary>ガシャシリーズボタンのアイコンのパス</summary>
		public static string gashaButtonIconTextureAssetPath(int gsid)
		{
			return AssetBundleUtility.GetAssetBundlePath(AssetBundleType.gashabutton, "gasha_button_" + gsid);
		}

		/// <summary>読み込み済みのバナー (null when not loaded)</summary>
		public static Sprite GetGashaBanner(string assetPath)
		{
			return IconManager.GetItemIcon(assetPath);
		}
	}
}
