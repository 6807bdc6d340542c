// Stand-in for the OpenIAB billing plug-in: a store that charges nobody and answers on a later frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace OnePF
{
	#region Stores and options

	public static class OpenIAB_Android
	{
		public const string STORE_GOOGLE = "google";
	}

	public static class OpenIAB_iOS
	{
		public const string STORE = "apple";
	}

	public static class OpenIAB_WP8
	{
		public const string STORE = "wp8";
	}

	public enum OptionsVerifyMode
	{
		VERIFY_EVERYTHING
	}

	public enum SearchStrategy
	{
		INSTALLER_THEN_BEST_FIT
	}

	public class Options
	{
		public int checkInventoryTimeoutMs;
		public int discoveryTimeoutMs;
		public bool checkInventory;
		public OptionsVerifyMode verifyMode;
		public Dictionary<string, string> storeKeys;
		public SearchStrategy storeSearchStrategy;
	}

	public class Inventory
	{
	}

	public class Purchase
	{
		public string Sku { get; private set; }

		internal Purchase(string sku)
		{
			Sku = sku;
		}

		public override string ToString()
		{
			return Sku;
		}
	}

	#endregion

	#region Store

	public static class OpenIAB
	{
		const int Unpaid = 1;

		static Later runner;
		static bool succeedNext;

		static Later Runner()
		{
			if (Later.Make(ref runner, "[OpenIAB]"))
			{
				succeedNext = false;
			}
			return runner;
		}

		public static void mapSku(string sku, string storeName, string storeSku)
		{
			Debug.Log("billing: map " + sku + " to " + storeSku + " in " + storeName);
		}

		/// <summary>
		/// Options are ignored and no store is searched; billingSupportedEvent always follows on a
		/// later frame.
		/// </summary>
		public static void init(Options options)
		{
			Debug.Log("billing: init");
			Runner().Add(OpenIABEventManager.Supported);
		}

		public static void purchaseProduct(string sku, string payload)
		{
			Buy("purchase", sku);
		}

		public static void purchaseSubscription(string sku, string payload)
		{
			Buy("subscribe", sku);
		}

		public static void succeedNextPurchase()
		{
			Runner();
			succeedNext = true;
			Debug.Log("billing: next purchase succeeds");
		}

		/// <summary>
		/// Nothing is charged: a purchase or subscription fails on a later frame with code 1 and
		/// "unpaid" unless succeedNextPurchase, which OpenIAB lacks, was called since the last one.
		/// </summary>
		static void Buy(string kind, string sku)
		{
			var later = Runner();
			if (succeedNext)
			{
				succeedNext = false;
				Debug.Log("billing: " + kind + " " + sku + " succeeded");
				later.Add(() => OpenIABEventManager.Succeeded(new Purchase(sku)));
			}
			else
			{
				Debug.Log("billing: " + kind + " " + sku + " failed: unpaid");
				later.Add(() => OpenIABEventManager.Failed(Unpaid, "unpaid"));
			}
		}
	}

	#endregion

	#region Events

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

		internal static void Supported()
		{
			billingSupportedEvent?.Invoke();
		}

		internal static void Succeeded(Purchase purchase)
		{
			purchaseSucceededEvent?.Invoke(purchase);
		}

		internal static void Failed(int code, string message)
		{
			purchaseFailedEvent?.Invoke(code, message);
		}
	}

	#endregion
}
