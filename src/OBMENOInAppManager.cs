/*
 * Connects the game to the GoogleIAB billing plugin. Start initializes billing with the key held
 * by the OBMENOInApps instance, subscribes the handlers below to the plugin's static events and
 * queries inventory for every SKU in allSkus. A successful purchase is consumed at once, and the
 * reward is granted only when consumption succeeds, by passing the purchase to
 * OBMENOInApps.purchaseSucessEvent. The inventory query also consumes any item still owned, so it
 * goes through the same reward path, and it stores the returned SKU list in storeProducts.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;

public class OBMENOInAppManager : MonoBehaviour
{
	void Start()
	{
		// Init is skipped when the key is null or empty, but the handlers are still subscribed and
		// queryInventory is still called.
		if( !string.IsNullOrEmpty( OBMENOInApps.Instance.key ) )
			GoogleIAB.init( OBMENOInApps.Instance.key);
		
		
		// Listen to all events for illustration purposes
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;

		// query inventory so we can see if our items types are available and also consume them if they are already purchased.
		GoogleIAB.queryInventory( OBMENOInApps.Instance.allSkus );
		                                              
		print("InApp initialize the store");

		
	}

	void billingSupportedEvent()
	{
		Debug.Log( "InApp billingSupportedEvent" );
	}

	void billingNotSupportedEvent( string error )
	{
		Debug.Log( "InApp billingNotSupportedEvent: " + error );
	}

	void purchaseSucceededEvent( GooglePurchase purchase)
	{
		Debug.Log( "InApp purchased Item=" + purchase.productId);
		// The reward is not granted here; it waits for consumePurchaseSucceededEvent, and
		// consuming lets the same product be bought again.
		GoogleIAB.consumeProduct( purchase.productId);
	}

	void purchaseFailedEvent( string error, int response)
	{
		Debug.Log( "purchaseFailedEvent: " + error + ", response: " + response);
		// Querying again lets an item that is already owned show up in
		// queryInventorySucceededEvent, where it is consumed and then rewarded.
		GoogleIAB.queryInventory( OBMENOInApps.Instance.allSkus);
	}

	void queryInventoryFailedEvent( string error )
	{
		 
	}

	/// <summary>
	/// Static list of store SKU details; it stays null until the first successful inventory query.
	/// </summary>
	public static List<GoogleSkuInfo> storeProducts;
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		storeProducts = skus;

		Debug.Log(string.Format("queryInventorySucceededEvent.=="));
		Utils.logObject(purchases);
		Utils.logObject(skus);

		// consume any items that are still owned
		foreach( var item in purchases )
		{
			Debug.Log("InApp found owned Item Warning..###" + item.productId);
			// Each successful consume raises consumePurchaseSucceededEvent, so an owned item found
			// here is credited through purchaseSucessEvent.
			GoogleIAB.consumeProduct( item.productId );
		}
		foreach( var item in skus)
		{
			Debug.Log("InApp found items and price =" + item.price);
		}




	}
	
	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{

		Debug.Log( "consumePurchaseSucceededEvent: " + purchase.productId);
		// This is the single place where a reward is granted.
		OBMENOInApps.Instance.purchaseSucessEvent(purchase);

	}

	void consumePurchaseFailedEvent( string error )
	{
		Debug.Log( "consumePurchaseFailedEvent: " + error );
	}

}
