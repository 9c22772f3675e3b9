// Plain stand-in for the app store's billing service (not rebuilt): it answers every purchase
// unpaid. Only a test's own call (answersPaid, visible to the tests alone) makes it answer paid.
using System;
using UnityEngine;

public static class BillingStore
{
	internal static bool answersPaid;

	public static void Purchase(string productId, float price, Action<bool> answer)
	{
		Debug.Log("BillingStore: " + productId + " for " + price.ToString("0.00") + (answersPaid ? " paid" : " not paid"));
		answer(answersPaid);
	}
}
