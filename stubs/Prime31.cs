// Stand-in for the Prime31 Google in-app billing plug-in (a billing service: not rebuilt). There is
// no store: a purchase is refused, unpaid, unless a test's own call sets GoogleIAB.acceptPayment.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Prime31;

public static class GoogleIAB
{
	// Off: the store refuses payment. Only tests/ turn it on.
	public static bool acceptPayment;
	static List<string> owned = new List<string> ();

	public static void init (string publicKey) => GoogleIABManager.billingSupportedEvent?.Invoke ();

	// The purchases still owned (bought, not consumed) and a sku info per asked sku; no price is known.
	public static void queryInventory (string[] skus) =>
		GoogleIABManager.queryInventorySucceededEvent?.Invoke (owned.Select (s => new GooglePurchase { productId = s }).ToList (),
			skus.Select (s => new GoogleSkuInfo { productId = s }).ToList ());

	public static void purchaseProduct (string sku)
	{
		if (!acceptPayment) {
			GoogleIABManager.purchaseFailedEvent?.Invoke ("billing stand-in: no payment for " + sku, 1);
			return;
		}
		owned.Add (sku);
		GoogleIABManager.purchaseSucceededEvent?.Invoke (new GooglePurchase { productId = sku });
	}

	public static void consumeProduct (string sku)
	{
		if (owned.Remove (sku))
			GoogleIABManager.consumePurchaseSucceededEvent?.Invoke (new GooglePurchase { productId = sku });
		else
			GoogleIABManager.consumePurchaseFailedEvent?.Invoke (sku + " is not owned");
	}
}

namespace Prime31
{
	public static class GoogleIABManager
	{
		public static Action billingSupportedEvent;
		public static Action<string> billingNotSupportedEvent;
		public static Action<GooglePurchase> purchaseSucceededEvent;
		public static Action<string, int> purchaseFailedEvent;
		public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static Action<string> queryInventoryFailedEvent;
		public static Action<GooglePurchase> consumePurchaseSucceededEvent;
		public static Action<string> consumePurchaseFailedEvent;
	}

	public class GooglePurchase
	{
		public string productId;
		public override string ToString () => "purchase " + productId;
	}

	public class GoogleSkuInfo
	{
		public string productId, price;
		public override string ToString () => "sku " + productId;
	}

	public static class Utils
	{
		public static void logObject (object list)
		{
			foreach (var item in (IEnumerable)list)
				Debug.Log (item);
		}
	}
}
