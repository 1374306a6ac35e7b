using com.adjust.sdk;

namespace Galmeza
{
	/// <summary>
	/// Reports purchases to the ad attribution SDK (Adjust) as revenue events.
	/// </summary>
	public static class AdjustManager
	{
		/// <summary>
		/// Sends a revenue event (price in currency) under the product's event token, or, with none, under the key
		/// passed last (the debug screen's key test). Neither: nothing is sent. With a product token the last argument
		/// is the store's transaction id, which lets the SDK count a purchase once.
		/// </summary>
		public static void AddBillingEvent(string token, double price, string currency, string transactionId)
		{
			string eventToken = string.IsNullOrEmpty(token) ? transactionId : token;
			if (string.IsNullOrEmpty(eventToken))
			{
				return;
			}
			AdjustEvent adjustEvent = new AdjustEvent(eventToken);
			adjustEvent.setRevenue(price, currency);
			if (eventToken == token && !string.IsNullOrEmpty(transactionId))
			{
				// The SDK drops a second event with the same transaction id.
				adjustEvent.setTransactionId(transactionId);
			}
			Adjust.trackEvent(adjustEvent);
		}
	}
}
