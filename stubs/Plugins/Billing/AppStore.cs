// Stand-in for the app store's in-app billing (Google Play Billing / StoreKit) that BillingManager calls. No store
// account is reachable, so it answers unpaid: a purchase comes back cancelled and no localized price is known. Only a
// test's own call to ApproveNextPurchaseForTest lets the next purchase through; the store then keeps that transaction
// unfinished until the game finishes it, as a store does.
using System;
using System.Collections.Generic;
using System.Text;

public static class AppStore
{
	public class Transaction
	{
		public string productId;
		public string transactionId;
		/// <summary>The store's proof of the purchase: base64 JSON of productId, transactionId and purchaseTime.</summary>
		public string receipt;
	}

	static readonly List<Transaction> unfinished = new List<Transaction>();
	static bool approveNext;

	public static string GetLocalizedPrice(string productId)
	{
		return null;
	}

	public static void Purchase(string productId, Action<Transaction> onPurchased, Action<string> onCancelled)
	{
		if (!approveNext)
		{
			onCancelled("USER_CANCELED");
			return;
		}
		approveNext = false;
		string id = Guid.NewGuid().ToString("N");
		string json = "{\"productId\":\"" + productId + "\",\"transactionId\":\"" + id + "\",\"purchaseTime\":" + DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + "}";
		var transaction = new Transaction { productId = productId, transactionId = id, receipt = Convert.ToBase64String(Encoding.UTF8.GetBytes(json)) };
		unfinished.Add(transaction);
		onPurchased(transaction);
	}

	public static List<Transaction> UnfinishedTransactions()
	{
		return new List<Transaction>(unfinished);
	}

	public static void FinishTransaction(string transactionId)
	{
		unfinished.RemoveAll(t => t.transactionId == transactionId);
	}

	/// <summary>Tests only: the next purchase goes through.</summary>
	public static void ApproveNextPurchaseForTest()
	{
		approveNext = true;
	}

	public static void Reset()
	{
		unfinished.Clear();
		approveNext = false;
	}
}
