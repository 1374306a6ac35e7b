// Stand-in for the Adjust ad attribution SDK (com.adjust.sdk). Nothing is sent anywhere: the device's
// advertising id is made up once per run, and each tracked event is kept for the host to show.
using System;
using System.Collections.Generic;

namespace com.adjust.sdk
{
	public class AdjustEvent
	{
		public string eventToken { get; private set; }
		public double? revenue { get; private set; }
		public string currency { get; private set; }

		public AdjustEvent(string eventToken)
		{
			this.eventToken = eventToken;
		}

		public void setRevenue(double amount, string currency)
		{
			this.revenue = amount;
			this.currency = currency;
		}

		public void setTransactionId(string transactionId)
		{
		}
	}

	public static class Adjust
	{
		private static string googleAdId;

		public static readonly List<AdjustEvent> TrackedEvents = new List<AdjustEvent>();

		/// <summary>Answers through the callback with this device's advertising id (one id for the whole run).</summary>
		public static void getGoogleAdId(Action<string> onDeviceIdsRead)
		{
			if (googleAdId == null)
			{
				googleAdId = Guid.NewGuid().ToString();
			}
			if (onDeviceIdsRead != null)
			{
				onDeviceIdsRead(googleAdId);
			}
		}

		public static void trackEvent(AdjustEvent adjustEvent)
		{
			if (adjustEvent == null || string.IsNullOrEmpty(adjustEvent.eventToken))
			{
				// The SDK drops an event without a token.
				return;
			}
			TrackedEvents.Add(adjustEvent);
		}
	}
}
