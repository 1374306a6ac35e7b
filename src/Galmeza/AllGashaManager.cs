using System.Collections.Generic;

namespace Galmeza
{
	/// <summary>
	/// Holds the open gacha series and view banners last loaded from the server.
	/// </summary>
	public static class AllGashaManager
	{
		static List<GashaInfoDto> gashaInfoList = new List<GashaInfoDto>();

		/// <summary>ガシャ表示バナー</summary>
		public static List<GashaViewDto> gashaInfoViewList = new List<GashaViewDto>();

		/// <summary>開催中のガシャ数</summary>
		public static int openGashaCount { get { return gashaInfoList.Count; } }

		/// <summary>開催中のガシャ一覧 (a new list each call, the caller sorts it)</summary>
		public static List<GashaInfoDto> GetAllGasha()
		{
			return new List<GashaInfoDto>(gashaInfoList);
		}

		/// <summary>ガシャ情報取得 (adds the request to the pack)</summary>
		public static void RequestShowGasha(RequestQueuePack pack)
		{
			Api.AddReqeustQueueData<GashaForm>(pack, new ShowGashaDto(), form =>
			{
				gashaInfoList = form.listGashaInfoDto ?? new List<GashaInfoDto>();
				gashaInfoViewList = form.listGashaViewDto ?? new List<GashaViewDto>();
			});
		}
	}
}
