// Plain stand-in for the Samsung IAP plug-in's agent: the object the store answers through, raising these events.
using System;
using UnityEngine;

public class SamsungIAPAgent : MonoBehaviour
{
	// There is no store here, so only billing support and the purchase answers below are ever raised.
#pragma warning disable CS0067
	public static event Action<bool, string> OnBillingSupported;

	public static event Action<bool, string> OnSubscriptionSupported;

	public static event Action OnItemDataReady;

	public static event Action<string> OnOwnedItemReported;

	public static event Action<SamsungIAPReceipt> OnPurchaseCompleted;

	public static event Action<string, string> OnPurchaseFailed;

	public static event Action<string> OnPurchaseCancelled;

	public static event Action<string> OnItemAlreadyOwned;

	public static event Action<string> OnPurchaseCancelledByStore;

	public static event Action<string> OnReceiptPosted;

	public static event Action<string> OnFailedToPostReceipt;
#pragma warning restore CS0067

	// There is no Samsung store here: once started, the agent reports that billing is not supported.
	void Start()
	{
		if (OnBillingSupported != null)
		{
			OnBillingSupported(false, SamsungIAP.NoStoreMessage);
		}

		if (OnSubscriptionSupported != null)
		{
			OnSubscriptionSupported(false, SamsungIAP.NoStoreMessage);
		}
	}

	internal static void ReportPurchaseFailed(string sku, string error)
	{
		if (OnPurchaseFailed != null)
		{
			OnPurchaseFailed(sku, error);
		}
	}

	internal static void ReportPurchaseCompleted(SamsungIAPReceipt receipt)
	{
		if (OnPurchaseCompleted != null)
		{
			OnPurchaseCompleted(receipt);
		}
	}
}
