/*
 * Serializable wrapper whose only field is a list of asset bundle records.
 */
namespace Galmeza
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public struct AssetDataJson
    {
        public List<AssetBundleData> assetList;
    }
}
