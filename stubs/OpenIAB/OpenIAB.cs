// Stand-in for the OpenIAB billing plug-in (OnePF). It answers unpaid: billing is reported
// supported, but a purchase fails unless a test's own call has paid for that SKU; owned SKUs show
// in the inventory and can be consumed. Answers come on a later frame, as a store's do.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace OnePF
{
	public enum OptionsVerifyMode { VERIFY_EVERYTHING, VERIFY_SKIP, VERIFY_ONLY_KNOWN }
	public enum SearchStrategy { INSTALLER, BEST_FIT, INSTALLER_THEN_BEST_FIT }

	public class Options
	{
		public int checkInventoryTimeoutMs;
		public int discoveryTimeoutMs;
		public bool checkInventory;
		public OptionsVerifyMode verifyMode;
		public string[] prefferedStoreNames;
		public string[] availableStoreNames;
		public Dictionary<string, string> storeKeys;
		public SearchStrategy storeSearchStrategy;
	}

	public static class OpenIAB_Android
	{
		public const string STORE_GOOGLE = "com.google.play";
	}

	public class Purchase
	{
		public string Sku;
		public override string ToString() { return "Purchase " + Sku; }
	}

	public class SkuDetails
	{
		public string Sku;
	}

	public class Inventory
	{
		readonly List<Purchase> purchases = new List<Purchase>();
		readonly List<SkuDetails> skus = new List<SkuDetails>();

		internal Inventory(IEnumerable<string> queried, HashSet<string> owned)
		{
			foreach (string sku in queried)
			{
				skus.Add(new SkuDetails { Sku = sku });
				if (owned.Contains(sku)) purchases.Add(new Purchase { Sku = sku });
			}
		}

		public List<Purchase> GetAllPurchases() { return new List<Purchase>(purchases); }
		public List<SkuDetails> GetAllAvailableSkus() { return new List<SkuDetails>(skus); }
		public Purchase GetPurchase(string sku) { return purchases.Find(p => p.Sku == sku); }
	}

	public static class OpenIABEventManager
	{
		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<Inventory> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<Purchase> purchaseSucceededEvent;
		public static event Action<int, string> purchaseFailedEvent;
		public static event Action<Purchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;

		internal static void BillingSupported() { if (billingSupportedEvent != null) billingSupportedEvent(); }
		internal static void InventorySucceeded(Inventory inventory) { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(inventory); }
		internal static void PurchaseSucceeded(Purchase purchase) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(purchase); }
		internal static void PurchaseFailed(int code, string error) { if (purchaseFailedEvent != null) purchaseFailedEvent(code, error); }
		internal static void ConsumeSucceeded(Purchase purchase) { if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(purchase); }
		internal static void ConsumeFailed(string error) { if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(error); }

		internal static void Clear()
		{
			billingSupportedEvent = null; billingNotSupportedEvent = null;
			queryInventorySucceededEvent = null; queryInventoryFailedEvent = null;
			purchaseSucceededEvent = null; purchaseFailedEvent = null;
			consumePurchaseSucceededEvent = null; consumePurchaseFailedEvent = null;
		}
	}

	public static class OpenIAB
	{
		static readonly HashSet<string> paid = new HashSet<string>();
		static readonly HashSet<string> owned = new HashSet<string>();

		// Only a test calls this: it pays for one purchase of the SKU.
		public static void payForTest(string sku) { paid.Add(sku); }

		internal static void Clear()
		{
			paid.Clear();
			owned.Clear();
			OpenIABEventManager.Clear();
		}

		/// <summary>
		/// The options are ignored here; the real plug-in uses them to choose and set up a store
		/// before it reports billing support.
		/// </summary>
		public static void init(Options options)
		{
			Host.Later(OpenIABEventManager.BillingSupported);
		}

		public static void queryInventory(string[] skus)
		{
			Inventory inventory = new Inventory(skus, owned);
			Host.Later(() => OpenIABEventManager.InventorySucceeded(inventory));
		}

		/// <summary>
		/// The developer payload is ignored and the Purchase carries only the SKU, while the real
		/// plug-in's Purchase also holds the payload, order id and token.
		/// </summary>
		public static void purchaseProduct(string sku, string developerPayload)
		{
			Host.Later(() =>
			{
				// Code 7 and its message follow Google Play's item-already-owned response, which
				// the real plug-in passes on.
				if (owned.Contains(sku))
					OpenIABEventManager.PurchaseFailed(7, "Unable to buy item, Error response: 7:Item Already Owned " + sku);
				else if (paid.Remove(sku))
				{
					owned.Add(sku);
					OpenIABEventManager.PurchaseSucceeded(new Purchase { Sku = sku });
				}
				else
					OpenIABEventManager.PurchaseFailed(1, "Purchase of " + sku + " was not paid");
			});
		}

		public static void consumeProduct(Purchase purchase)
		{
			Host.Later(() =>
			{
				if (purchase != null && owned.Remove(purchase.Sku))
					OpenIABEventManager.ConsumeSucceeded(purchase);
				else
					OpenIABEventManager.ConsumeFailed("Consume failed: " + (purchase == null ? "no purchase" : purchase.Sku + " is not owned"));
			});
		}
	}
}
