// Stands in for the Google Play in-app billing plugin (prime31-style GoogleIAB). It answers unpaid:
// a purchase never succeeds and the inventory holds no purchase; only a caller of purchaseSucceededEvent completes one.
using System;
using System.Collections.Generic;

public static class GoogleIAB
{
	public static string PublicKey;
	public static readonly List<string> PurchaseRequests = new List<string>();

	public static void init(string publicKey) { PublicKey = publicKey; }

	public static void queryInventory(string[] skus)
	{
		GoogleIABManager.queryInventorySucceededEvent?.Invoke(new List<GooglePurchase>(), new List<GoogleSkuInfo>());
	}

	public static void purchaseProduct(string sku) { PurchaseRequests.Add(sku); }

	public static void consumeProduct(string sku) { }
}

public static class GoogleIABManager
{
	public static Action<GooglePurchase> purchaseSucceededEvent;
	public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
}

public class GooglePurchase
{
	public enum GooglePurchaseState { Purchased }

	public string productId;
	public string originalJson;
	public string signature;
	public GooglePurchaseState purchaseState;
}

public class GoogleSkuInfo { }
