// Plain stand-in for the Samsung IAP plug-in's purchase receipt.
public class SamsungIAPReceipt
{
	public string sku = "";

	// Milliseconds since 1970 when the purchase was made.
	public long purchaseTime;

	public string orderId = "";

	public string purchaseToken = "";

	// 0: purchased.
	public int purchaseState;

	public string packageName = "";

	public string originalJson = "";

	public string developerPayload = "";
}
