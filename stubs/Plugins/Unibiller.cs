// Stand-in for the Unibiller in-app billing plug-in: no store is reached. A purchase answers
// unpaid (onPurchaseFailed) unless a test has switched Paid on, when it completes instead.
using System;
using UnityEngine;

public static class Unibiller {

	public static event Action<string> onPurchaseCompleteEvent;
	public static event Action<string> onPurchaseFailed;

	/// <summary>Set only by tests: purchases then complete. Off, every purchase fails.</summary>
	public static bool Paid;

	public static void initiatePurchase(string productId) {
		initiatePurchase(productId, string.Empty);
	}

	public static void initiatePurchase(string productId, string payload) {
		Debug.Log("Unibiller: purchase of " + productId + " asked, answered " + (Paid ? "paid" : "unpaid"));
		Action<string> answer = Paid ? onPurchaseCompleteEvent : onPurchaseFailed;
		if (answer != null) answer(productId);
	}
}
