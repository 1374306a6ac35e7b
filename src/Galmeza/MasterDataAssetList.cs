/*
 * Picks a random card illustration bundle from an asset list that is read once from
 * Settings/assetlist.json under the app's base directory and then cached. If the file is missing
 * or holds no list, the cache becomes an empty list. The method always returns an object whose
 * includeAssets is not null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace Galmeza
{
	/// <summary>
	/// The asset bundle list (Settings/assetlist.json, placeholder data: there is no art).
	/// </summary>
	public static class MasterDataAssetList
	{
		static List<AssetBundleData> assetList;

		static readonly Random random = new Random();

		/// <summary>A card illustration bundle picked at random, for the loading help.</summary>
		public static AssetBundleData GetRandomCardAssetData()
		{
			string cardFolder = AssetBundleUtility.GetAssetBundlePath(AssetBundleType.cards, string.Empty);
			// A card bundle is any entry whose path begins with the cards folder path, built here
			// with an empty name.
			List<AssetBundleData> cards = AssetList().FindAll(x => x.assetBundlePath != null && x.assetBundlePath.StartsWith(cardFolder));
			if (cards.Count == 0) {
				return new AssetBundleData { includeAssets = new List<IncludeAssetData>() };
			}
			AssetBundleData data = cards[random.Next(cards.Count)];
			if (data.includeAssets == null) {
				// The cached entry itself gets the empty list, so later picks of the same entry
				// already have it.
				data.includeAssets = new List<IncludeAssetData>();
			}
			return data;
		}

		static List<AssetBundleData> AssetList()
		{
			if (assetList == null) {
				string file = Path.Combine(AppContext.BaseDirectory, "Settings", "assetlist.json");
				assetList = File.Exists(file) ? JsonConvert.DeserializeObject<AssetDataJson>(File.ReadAllText(file)).assetList : null;
				if (assetList == null) {
					assetList = new List<AssetBundleData>();
				}
			}
			return assetList;
		}
	}
}
