// Plain stand-in for the Samsung IAP plug-in: a billing service that answers unpaid (no store, nothing owned, no purchase completes).
using System;
using UnityEngine;

public class SamsungIAP
{
	internal const string NoStoreMessage = "Samsung IAP is not available";

	private static SamsungIAP s_Instance;

	private SamsungIAPAgent m_Agent;

	// The service; its agent object is made when first asked for (and again after it was destroyed).
	public static SamsungIAP Instance()
	{
		if (s_Instance == null)
		{
			s_Instance = new SamsungIAP();
		}

		if (s_Instance.m_Agent == null)
		{
			GameObject go = new GameObject("SamsungIAPAgent");
			UnityEngine.Object.DontDestroyOnLoad(go);
			s_Instance.m_Agent = go.AddComponent<SamsungIAPAgent>();
		}

		return s_Instance;
	}

	// No store to buy from: the purchase fails.
	public void Purchase(string sku)
	{
		SamsungIAPAgent.ReportPurchaseFailed(sku, NoStoreMessage);
	}

	// For tests only (nothing in the game or the start program calls it): the store reports a completed purchase
	// of this item, as it would after the player paid.
	public void CompletePurchase(string sku)
	{
		SamsungIAPReceipt receipt = new SamsungIAPReceipt();
		receipt.sku = sku;
		receipt.purchaseTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		receipt.orderId = "test-" + sku;
		SamsungIAPAgent.ReportPurchaseCompleted(receipt);
	}
}
