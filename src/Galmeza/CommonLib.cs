using System;

namespace Galmeza
{
	public static class CommonLib
	{
		/// <summary>
		/// The time left until endTime (unix ms) as days and hours ("3日5時間"), hours and minutes ("5時間12分") or
		/// minutes ("12分"); "0分" once it has passed.
		/// </summary>
		public static string LimitDuration(long endTime)
		{
			TimeSpan left = TimeSpan.FromMilliseconds(Math.Max(0, endTime - DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()));
			if (left.Days > 0)
			{
				return left.Days + "日" + left.Hours + "時間";
			}
			if (left.Hours > 0)
			{
				return left.Hours + "時間" + left.Minutes + "分";
			}
			return left.Minutes + "分";
		}
	}
}
