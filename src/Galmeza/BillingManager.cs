using System;
using Newtonsoft.Json;

namespace Galmeza
{
	/// <summary>
	/// Purchases through the app store: the store takes the payment, the receipt goes to the server, which checks it
	/// and gives the goods, and only then is the store's transaction finished. One left unfinished (no answer came) is
	/// sent again by BillingCheckManager.
	/// </summary>
	public static class BillingManager
	{
		/// <summary>(transaction id, receipt) once the server accepted the receipt.</summary>
		public static event Action<string, string> PurchaseReceiptSucceededEvent;
		/// <summary>The store gave no receipt.</summary>
		public static event Action<string> PurchaseReceiptFailedEvent;
		/// <summary>(transaction id, the items given as ItemJson[] JSON).</summary>
		public static event Action<string, string> PurchaseSucceededEvent;
		public static event Action<string> PurchaseCancelEvent;
		/// <summary>A resumed receipt check got no success.</summary>
		public static event Action ReceiptEvaluationNoneSucceededEvent;
		/// <summary>The server refused the receipt or did not answer (Api has shown its dialog).</summary>
		public static event Action<string> ErrorEvent;
		/// <summary>App Store only: the payment failed / waits for a parent's approval. This store raises neither.</summary>
		public static event Action<string> ApplePurchaseFailedEvent;
		public static event Action AskToBuyEvent;

		/// <summary>The store's localized price, or null when the store gives none.</summary>
		public static string GetProductPrice(string productId)
		{
			return AppStore.GetLocalizedPrice(productId);
		}

		/// <summary>Whether a paid purchase still waits for the server's answer.</summary>
		public static bool IsResponseInterruption()
		{
			return AppStore.UnfinishedTransactions().Count > 0;
		}

		public static void PurchaseProduct(string productId)
		{
			AppStore.Purchase(productId, (transaction) =>
			{
				if (string.IsNullOrEmpty(transaction.receipt))
				{
					PurchaseReceiptFailedEvent?.Invoke("no receipt: " + transaction.transactionId);
					return;
				}
				SendReceipt(transaction, null, () => ErrorEvent?.Invoke("receipt not accepted: " + transaction.transactionId));
			}, (reason) => PurchaseCancelEvent?.Invoke(reason));
		}

		/// <summary>
		/// Sends a paid transaction's receipt. On the server's answer the transaction is finished, the success events
		/// are raised and onSucceeded runs; otherwise onError runs and the transaction stays for a later check.
		/// </summary>
		public static void SendReceipt(AppStore.Transaction transaction, Action onSucceeded, Action onError)
		{
			PurchaseForm answer = null;
			RequestQueuePack pack = Api.CreateReqeustQueuePack(() =>
			{
				AppStore.FinishTransaction(transaction.transactionId);
				PurchaseReceiptSucceededEvent?.Invoke(transaction.transactionId, transaction.receipt);
				PurchaseSucceededEvent?.Invoke(transaction.transactionId, JsonConvert.SerializeObject(answer.listItem ?? new ShopItemManager.ItemJson[0]));
				onSucceeded?.Invoke();
			}, onError);
			var dto = new PurchaseItemDto { platformProductId = transaction.productId, transactionId = transaction.transactionId, receipt = transaction.receipt };
			Api.AddReqeustQueueData<PurchaseForm>(pack, dto, (form) => answer = form);
			Api.StartReqeustQueuePack(pack);
		}

		public static void RaiseReceiptEvaluationNoneSucceeded()
		{
			ReceiptEvaluationNoneSucceededEvent?.Invoke();
		}
	}
}
