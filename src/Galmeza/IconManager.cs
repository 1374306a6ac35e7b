using UnityEngine;

namespace Galmeza
{
	/// <summary>
	/// Asset paths of item and gem icons (type "ITEM" with the item id, "GEM" with 0), and sprites of loaded textures.
	/// </summary>
	public static class IconManager
	{
		public static string largeIconTextureAssetPath(string valueType, long id)
		{
			return AssetBundleUtility.GetAssetBundlePath(AssetBundleType.itemicon, IconName(valueType, id) + "_l");
		}

		public static string smallIconTextureAssetPath(string valueType, long id)
		{
			return AssetBundleUtility.GetAssetBundlePath(AssetBundleType.itemicon, IconName(valueType, id) + "_s");
		}

		/// <summary>読み込み済みアイコンのスプライト (null when not loaded)</summary>
		public static Sprite GetItemIcon(string assetPath)
		{
			return ResourceManager.GetAsset<Sprite>(assetPath);
		}

		static string IconName(string valueType, long id)
		{
			return valueType == "GEM" ? "gem" : "item_" + id;
		}
	}
}
