using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

namespace Galmeza
{
	/// <summary>
	/// The loading overlay (shown while the load count is above zero, with the progress) and the
	/// connecting mark (shown while the connect count is above zero); SetHelp shows a card
	/// illustration for each help asset during a load.
	/// </summary>
	public class ProgressManager : SingletonMonoBehaviour<ProgressManager>
	{
		[SerializeField]
		private GameObject loadingView;
		[SerializeField]
		private Text progressText;
		[SerializeField]
		private GameObject connectingView;
		[SerializeField]
		private GameObject helpView;
		[SerializeField]
		private ProgressCardIllust cardIllustPrefab;

		int loadCount;
		int connectCount;

		/// <summary>True while a load count is held (a scene or assets load).</summary>
		public static bool IsLoading {
			get { return Instance != null && 0 < Instance.loadCount; }
		}

		/// <summary>True while a connect count is held (a request is on its way).</summary>
		public static bool IsConnecting {
			get { return Instance != null && 0 < Instance.connectCount; }
		}

		void AwakeSingleton()
		{
			helpView.SetActive(false);
			UpdateView();
		}

		public static void IncLoadCount()
		{
			if (Instance != null) {
				Instance.loadCount++;
				Instance.UpdateView();
			}
		}

		public static void DecLoadCount()
		{
			if (Instance != null && 0 < Instance.loadCount) {
				Instance.loadCount--;
				Instance.UpdateView();
			}
		}

		public static void IncConnectCount()
		{
			if (Instance != null) {
				Instance.connectCount++;
				Instance.UpdateView();
			}
		}

		public static void DecConnectCount()
		{
			if (Instance != null && 0 < Instance.connectCount) {
				Instance.connectCount--;
				Instance.UpdateView();
			}
		}

		/// <summary>progress from 0 to 1.</summary>
		public static void UpdateLoadingProgress(float progress)
		{
			if (Instance != null) {
				Instance.progressText.text = (int)Math.Round(Math.Max(0f, Math.Min(1f, progress)) * 100f) + "%";
			}
		}

		/// <summary>Shows a card illustration for each asset, or (show false) removes them.</summary>
		public static void SetHelp(bool show, List<IncludeAssetData> assets)
		{
			if (Instance == null) {
				return;
			}
			// Hiding the view disables the illustrations, which destroy themselves.
			Instance.helpView.SetActive(show);
			if (show && assets != null) {
				for (int i = 0; i < assets.Count; i++) {
					GameObject go = Instantiate(Instance.cardIllustPrefab.gameObject, Instance.helpView.transform);
					go.SetActive(true);
					ProgressCardIllust illust = go.GetComponent<ProgressCardIllust>();
					illust.Init(assets[i].assetName);
				}
			}
		}

		void UpdateView()
		{
			loadingView.SetActive(0 < loadCount);
			connectingView.SetActive(0 < connectCount);
		}
	}
}
