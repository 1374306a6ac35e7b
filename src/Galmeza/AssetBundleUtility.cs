namespace Galmeza
{
	/// <summary>
	/// Builds the path of an asset: its bundle type's folder, then its name.
	/// </summary>
	public static class AssetBundleUtility
	{
		public static string GetAssetBundlePath(AssetBundleType type, string name)
		{
			return type.ToString() + "/" + name;
		}
	}
}
