/*
 * Builds asset bundle paths for a squad's small logo, emblem and clear emblem by adding the squad
 * id to a fixed prefix inside each bundle type; nothing is loaded here.
 */
namespace Galmeza
{
    /// <summary>
    /// Asset paths of a squad's logo and emblems, by squad id.
    /// </summary>
    public static class GalmezaLogoManager
    {
        public static string LogoSmallTextureAssetPath(int sid)
        {
            return AssetBundleUtility.GetAssetBundlePath(AssetBundleType.logosmall, "logosmall_" + sid);
        }

        /// <summary>
        /// For example, sid 12 gives the asset "emblem_12" in the emblem bundle.
        /// </summary>
        public static string GetGalmezaEmblemAssetPath(int sid)
        {
            return AssetBundleUtility.GetAssetBundlePath(AssetBundleType.emblem, "emblem_" + sid);
        }

        public static string GetGalmezaClearEmblemAssetPath(int sid)
        {
            return AssetBundleUtility.GetAssetBundlePath(AssetBundleType.clearemblem, "clearemblem_" + sid);
        }
    }
}
