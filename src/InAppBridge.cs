/*
 * Wraps in-app billing. Start builds two lookups from the inspector list, by product key and by
 * Play Store SKU, then initializes billing for the Google store only. Once billing is reported
 * supported, inventory is queried. The first successful query restores every owned purchase into
 * prefs, and each query consumes SKUs queued by consume. Purchases go out by key and return as
 * billing events resolved by SKU, updating prefs and raising the static events; handlers are
 * attached in OnEnable and removed in OnDisable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using OnePF;

public class InAppBridge : MonoBehaviour
{

	[System.Serializable]
	public class product
	{
		public string key;
		public bool consumable;
		public string playStoreSku;
		public string samsungStoreSku;

	}
	
	public List<product> productsList = new List<product>();
	
	/// <summary>
	/// Filled in Start; keys, and SKUs in the second dictionary, must be unique or Dictionary.Add
	/// throws.
	/// </summary>
	private Dictionary<string, product> products = new Dictionary<string, product>();
	
	public bool testMode = false;	
	// The name HasConnection looks up to tell whether there is a data connection.
	public string connectionCheckHost = "www.google.com";
	private string lastRequestedProductKey;


	public static event System.Action<string> productPurchased;
	public static event System.Action<product> productPurchaseRestored;


	[HideInInspector]
	public	bool billingSupported;
	[HideInInspector]
	public	bool initialRestoreDone = false;

	private Dictionary<string, product> productsStoreSkuDictionary = new Dictionary<string, product>();

	// Use this for initialization
	void OnEnable() {
		OpenIABEventManager.billingSupportedEvent += OnBillingSupportedEvent;
		OpenIABEventManager.billingNotSupportedEvent += OnBillingNotSupportedEvent;
		
		OpenIABEventManager.queryInventorySucceededEvent += OnQueryInventorySucceededEvent;
		OpenIABEventManager.queryInventoryFailedEvent += OnQueryInventoryFailedEvent;
		
		OpenIABEventManager.purchaseSucceededEvent += OnPurchaseSucceededEvent;
		OpenIABEventManager.purchaseFailedEvent += OnPurchaseFailedEvent;
		
		OpenIABEventManager.consumePurchaseSucceededEvent += OnConsumeSucceededEvent;
		OpenIABEventManager.consumePurchaseFailedEvent += OnConsumeFailedEvent;
	}

	/// <summary>
	/// After 2.5 s, reports a reset to the character and queues consumption of three product keys.
	/// </summary>
	IEnumerator reSet()
	{
		yield return new WaitForSeconds(2.5f);
		Root.ins.character.adrenalineEarned ("Reset");
		consume ("bike_ride_blue_bike");
		consume ("bike_ride_orange_bike");
		consume ("bike_ride_time_trail");
	}
	void OnDisable() {
		// Remove all event handlers
		OpenIABEventManager.billingSupportedEvent -= OnBillingSupportedEvent;
		OpenIABEventManager.billingNotSupportedEvent -= OnBillingNotSupportedEvent;
		
		OpenIABEventManager.queryInventorySucceededEvent -= OnQueryInventorySucceededEvent;
		OpenIABEventManager.queryInventoryFailedEvent -= OnQueryInventoryFailedEvent;
		
		OpenIABEventManager.purchaseSucceededEvent -= OnPurchaseSucceededEvent;
		OpenIABEventManager.purchaseFailedEvent -= OnPurchaseFailedEvent;
		
		OpenIABEventManager.consumePurchaseSucceededEvent -= OnConsumeSucceededEvent;
		OpenIABEventManager.consumePurchaseFailedEvent -= OnConsumeFailedEvent;
	}
	
	void Start () {
		
		products.Clear();
		
		for (int i = 0; i < productsList.Count; i++) {
			products.Add(productsList[i].key, productsList[i]);
		}
		
		productsStoreSkuDictionary.Clear();
		for (int i = 0; i < productsList.Count; i++) {
			productsStoreSkuDictionary.Add(productsList[i].playStoreSku, productsList[i]);
		}
		
		initOpenIAB();
	}
	
	// Returns true if billing is supported and there is data connection, false otherwise.
	public bool HasConnection(bool notify = true)
	{
		if (!billingSupported) {
			if (notify) {
				Root.ins.notifier.notify("Billing currently not available.", 2);
			}
			return false;
		}
		// A successful synchronous DNS lookup of the host counts as online; any exception counts
		// as offline and blocks no further than the lookup.
		try {
			IPHostEntry i =	Dns.GetHostEntry(connectionCheckHost);
			return true;
		} catch {
			if (notify) {
				Root.ins.notifier.notify("Check your internet connection and try again.", 2);
			}
			return false;
		}
	}
	
	
	/// <summary>
	/// Checks silently, so background queries never show a notice.
	/// </summary>
	public void queryInventory()
	{
		if(!HasConnection (false))
			return;

		string [] skuArray = new string[productsList.Count];
		for (int i = 0; i <  productsList.Count; i++) {
			skuArray[i] =  productsList[i].playStoreSku;
		}					
		OpenIAB.queryInventory(skuArray);
	}
	
	public void restorePurchases(string[] productKeys)
	{
		// The given strings go straight to the query as SKUs, with no connection check.
		OpenIAB.queryInventory(productKeys);
		
	}
	
	public void purchase(string product_key)
	{
		if(!HasConnection(true))
			return;
		
		// An unknown product_key throws KeyNotFoundException here.
		OpenIAB.purchaseProduct(products[product_key].playStoreSku,"");
		
		lastRequestedProductKey = product_key;
	}
	
	/// <summary>
	/// Consumption is deferred: the SKU is queued and a fresh query started, and the success
	/// handler consumes it from that inventory.
	/// </summary>
	public void consume(string product_key)
	{
		if(!HasConnection(true))
			return;
		
		consumptionQueue.Add(products[product_key].playStoreSku);
		queryInventory();
	}

	public void purchaseSuccessfull(product _product)
	{
		Root.ins.Prefs.prefsChange (_product.key,true);

		if (productPurchased != null) {
			productPurchased(_product.key);
		}
	}
	
	List<string> consumptionQueue = new List<string>();

	/// <summary>
	/// Restores write false to prefs where new purchases write true, and subscribers get the whole
	/// product rather than its key.
	/// </summary>
	public void purchaseRestored(product _product)
	{
		Root.ins.Prefs.prefsChange (_product.key,false);
		if (productPurchaseRestored != null) {
			productPurchaseRestored(_product);
		}
	}
	
	private void initOpenIAB()
	{
		string googlePub = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		
		Options opt = new Options();
		// Inventory check times out after 20 000 ms and store discovery after 10 000 ms.
		opt.checkInventoryTimeoutMs = 2000 * 10;
		opt.discoveryTimeoutMs = 1000 * 10;
		opt.checkInventory = false;
		opt.verifyMode = OptionsVerifyMode.VERIFY_EVERYTHING;
		opt.prefferedStoreNames = new string[] { OpenIAB_Android.STORE_GOOGLE };
		opt.availableStoreNames = new string[] { OpenIAB_Android.STORE_GOOGLE };
		
		opt.storeKeys = new Dictionary<string, string>();
		opt.storeKeys.Add(OpenIAB_Android.STORE_GOOGLE, googlePub);
		
		opt.storeSearchStrategy = SearchStrategy.INSTALLER_THEN_BEST_FIT;
		
		
		OpenIAB.init(opt);
		
	}

	public void switchTestMode(bool mode)
	{
		testMode = mode;
	}
	
	void OnBillingSupportedEvent()
	{
		// HasConnection checks this flag first, so queries can only start after this event.
		billingSupported = true;
		queryInventory();
	}
	
	void OnBillingNotSupportedEvent(string error)
	{
		billingSupported = false;
	}
		
	void OnPurchaseSucceededEvent(Purchase purchase)  
	{
		purchaseSuccessfull (productsStoreSkuDictionary [purchase.Sku]);
	}
	
	void OnPurchaseFailedEvent(int ank, string error) 
	{
		// An already-owned failure counts as a restore of each listed product whose SKU appears in
		// the error text; other failures only notify when debugOn.
		if (error.Contains ("Already Owned")) {
			 
			for(int i = 0 ; i < productsList.Count; i++)
			{				
				if(error.Contains (productsList[i].playStoreSku))
				{
					purchaseRestored(productsList[i]);
				}
			}
		}

		else if (debugOn) {
			Root.ins.notifier.notify("Purchase Failed: " + error, 5);
		}
	}

	public OnePF.Inventory inentory_openIAB;
	private bool debugOn = false;
	
	void OnQueryInventorySucceededEvent(Inventory inv)
	{	
		// Kept for OnConsumeFailedEvent. The first success restores every owned purchase; a SKU
		// missing from the SKU dictionary throws there.
		inentory_openIAB = inv;

		List<Purchase> purchases = inv.GetAllPurchases();
		List<SkuDetails> skus = inv.GetAllAvailableSkus();
		
		if(debugOn)
		Root.ins.notifier.notify(string.Format("queryInventorySucceededEvent. total purchases: {0},availSkus = {1}",
		                      purchases.Count, skus.Count), 5);
		if (!initialRestoreDone) {			
			for (int i = 0; i < purchases.Count; i++) {
				purchaseRestored(productsStoreSkuDictionary[purchases[i].Sku]);
			}
			initialRestoreDone = true;
		}
		
		if (consumptionQueue.Count > 0) {
			for (int i = 0; i < consumptionQueue.Count; i++) {
				OpenIAB.consumeProduct(inv.GetPurchase(consumptionQueue[i]));
			}
		}
		// The queue is emptied after each success whether or not anything was sent.
		consumptionQueue.Clear();	
	}
	
	void OnQueryInventoryFailedEvent(string error)  
	{
		if(debugOn)
		Root.ins.notifier.notify("queryInventoryFailedEvent: " + error, 5);

		// Retries by querying again on every failure, as long as HasConnection passes.
		queryInventory ();
	}
	
	void OnConsumeSucceededEvent(Purchase purchase) 
	{
		if(debugOn)
		Root.ins.notifier.notify("consumePurchaseSucceededEvent: " + purchase, 5);
		queryInventory();
	}
	
	void OnConsumeFailedEvent(string error) 
	{
		if(debugOn)
		Root.ins.notifier.notify("consumePurchaseFailedEvent: " + error, 5);

		// When the error text contains "6", each product whose SKU appears in it is consumed again
		// from the last stored inventory.
		if (error.Contains ("6")) {
			

			for(int i = 0 ; i < productsList.Count; i++)
			{				
				if(error.Contains (productsList[i].playStoreSku))
				{
					OpenIAB.consumeProduct(inentory_openIAB.GetPurchase (productsList[i].playStoreSku));
				}
			}

		}
	}	
}
