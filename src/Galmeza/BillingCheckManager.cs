using System.Collections.Generic;

namespace Galmeza
{
	/// <summary>
	/// Resumes interrupted purchases: the receipt of each unfinished paid transaction goes to the server again, one
	/// after another, until one gets no success. The server gives a transaction's goods once, so resending is harmless.
	/// </summary>
	public static class BillingCheckManager
	{
		public static void StartCheck()
		{
			CheckNext(new Queue<AppStore.Transaction>(AppStore.UnfinishedTransactions().FindAll(t => !string.IsNullOrEmpty(t.receipt))));
		}

		static void CheckNext(Queue<AppStore.Transaction> transactions)
		{
			if (transactions.Count > 0)
			{
				BillingManager.SendReceipt(transactions.Dequeue(), () => CheckNext(transactions), BillingManager.RaiseReceiptEvaluationNoneSucceeded);
			}
		}
	}
}
