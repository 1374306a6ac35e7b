namespace Galmeza
{
    using System;

    /// <summary>
    /// One asset held in an asset bundle.
    /// </summary>
    [Serializable]
    public struct IncludeAssetData
    {
        public string assetName;
    }
}
