using UnityEngine;

namespace Galmeza
{
	/// <summary>
	/// Face sprites of the legendia, from their loaded textures.
	/// </summary>
	public static class LegendiaSpritManager
	{
		public static string GetTextureAssetPath( int lgdId )
		{
			return AssetBundleUtility.GetAssetBundlePath( AssetBundleType.unit, "legendia_" + lgdId );
		}

		/// <summary>The face, or null while its texture is not loaded.</summary>
		public static Sprite GetSprite( int lgdId )
		{
			return ResourceManager.GetAsset<Sprite>( GetTextureAssetPath( lgdId ) );
		}
	}
}
