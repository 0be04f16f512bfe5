// Stand-in for the Android in-app billing SDK: no purchase is ever paid. Every purchase is answered,
// at the next frame, through purchaseFailedEvent; only a test's own call to AnswerPaid raises
// purchaseSucceededEvent.
using System;
using UnityEngine;

public static class IABAndroid
{
	public static event Action<string> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;

	public static void purchaseProduct(string productId)
	{
		Debug.Log("IABAndroid.purchaseProduct " + productId + ": not paid");
		Engine.Post(() => { if (purchaseFailedEvent != null) purchaseFailedEvent(productId); });
	}

	/// <summary>For a test only: the store answers that the product was paid.</summary>
	public static void AnswerPaid(string productId)
	{
		if (purchaseSucceededEvent != null) purchaseSucceededEvent(productId);
	}
}
