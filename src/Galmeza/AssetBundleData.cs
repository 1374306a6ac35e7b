/*
 * Serializable record for one asset bundle: its paths, name, variant, release flag, hash text with
 * a validity flag, crc value and contained assets.
 */
namespace Galmeza
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public struct AssetBundleData
    {
        public string variant;
        public string assetBundlePath;
        public string assetBundleName;
        public bool forRelease;
        public string hash128string;
        public bool hash128isValid;
        public uint crc;
        public List<IncludeAssetData> includeAssets;
    }
}
