/*
 * Wraps OpenIAB in-app billing in a singleton. Awake publishes the instance, and OnEnable and
 * OnDisable attach and detach handlers for each OpenIAB event used here. MapSKU and Init configure
 * the store. Purchase requests reach the store only after the billing-supported callback sets
 * _isInitialized; until then each request starts initialization instead. A successful purchase of
 * the admob product is sent to ManagerGoogle to disable AdMob. The other callbacks only log,
 * except that a non-null queried inventory is stored.
 */
using UnityEngine;
using System.Collections.Generic;
using OnePF;

public class BillingManager : MonoBehaviour
{
    #region Constants

    /// <summary>
    /// Used as both the app-side SKU and the store SKU in MapSKU, and matched against purchase.Sku
    /// in purchaseSucceededEvent.
    /// </summary>
    public const string SKU_ADMOB = "admob";
    /// <summary>
    /// Passed to OpenIAB in Init as the store key for the Google store.
    /// </summary>
    private const string PUBLIC_KEY = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

    #endregion

    #region Fields

    /// <summary>
    /// Assigned in Awake, so the last instance to awake wins; it is null until some instance has
    /// awoken.
    /// </summary>
    public static BillingManager Instance;

    /// <summary>
    /// Set true only by billingSupportedEvent and never reset in this class; it decides whether
    /// Purchase and PurchaseSubscription reach the store.
    /// </summary>
    private bool _isInitialized;
    /// <summary>
    /// Holds the last non-null inventory delivered by queryInventorySucceededEvent.
    /// </summary>
    private Inventory _inventory;

    #endregion

    #region Properties

    public bool IsInitialized
    {
        get { return _isInitialized; }
    }

    #endregion

    #region Unity methods

    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        // The handlers are static events, so adding them here and removing the same ones in
        // OnDisable keeps each one attached once per enable and stops calls into a disabled
        // object.
        OpenIABEventManager.billingSupportedEvent += billingSupportedEvent;
        OpenIABEventManager.billingNotSupportedEvent += billingNotSupportedEvent;
        OpenIABEventManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        OpenIABEventManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
        OpenIABEventManager.purchaseSucceededEvent += purchaseSucceededEvent;
        OpenIABEventManager.purchaseFailedEvent += purchaseFailedEvent;
        OpenIABEventManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
        OpenIABEventManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
    }

    void OnDisable()
    {
        OpenIABEventManager.billingSupportedEvent -= billingSupportedEvent;
        OpenIABEventManager.billingNotSupportedEvent -= billingNotSupportedEvent;
        OpenIABEventManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        OpenIABEventManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
        OpenIABEventManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        OpenIABEventManager.purchaseFailedEvent -= purchaseFailedEvent;
        OpenIABEventManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
        OpenIABEventManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
    }

    #endregion

    #region Methods

    public void MapSKU()
    {
        // The same id is mapped for Google Play, iOS and Windows Phone 8; call this before Init so
        // the mappings exist when the store is set up.
        OpenIAB.mapSku(SKU_ADMOB, OpenIAB_Android.STORE_GOOGLE, SKU_ADMOB);
        OpenIAB.mapSku(SKU_ADMOB, OpenIAB_iOS.STORE, SKU_ADMOB);
        OpenIAB.mapSku(SKU_ADMOB, OpenIAB_WP8.STORE, SKU_ADMOB);
    }

    public void Init()
    {
        // Because checkInventory is false, init does not query the inventory on its own. Timeouts
        // are in milliseconds: 20 s for the inventory and 10 s for store discovery.
        var options = new Options
        {
            checkInventoryTimeoutMs = 20000,
            discoveryTimeoutMs = 10000,
            checkInventory = false,
            verifyMode = OptionsVerifyMode.VERIFY_EVERYTHING,
            storeKeys = new Dictionary<string, string> { { OpenIAB_Android.STORE_GOOGLE, PUBLIC_KEY } },
            storeSearchStrategy = SearchStrategy.INSTALLER_THEN_BEST_FIT
        };

        // Completes asynchronously through billingSupportedEvent or billingNotSupportedEvent, not
        // by returning a result.
        OpenIAB.init(options);
    }

    public void Purchase(string SKU)
    {
        // An early request is not queued: it only starts Init, and the caller must call Purchase
        // again after billingSupportedEvent. string.Empty is passed as the developer payload.
        if (_isInitialized)
        {
            OpenIAB.purchaseProduct(SKU, string.Empty);
        }
        else
        {
            Init();
        }
    }

    public void PurchaseSubscription(string SKU)
    {
        if (_isInitialized)
        {
            // Same gating as Purchase, using the subscription call.
            OpenIAB.purchaseSubscription(SKU, string.Empty);
        }
        else
        {
            Init();
        }
    }

    #endregion

    #region Event handling

    private void billingSupportedEvent()
    {
        // This is the only place where billing becomes ready.
        _isInitialized = true;

        Debug.Log("billingSupportedEvent");
    }

    private void billingNotSupportedEvent(string error)
    {
        Debug.Log("billingNotSupportedEvent: " + error);
    }

    private void queryInventorySucceededEvent(Inventory inventory)
    {
        Debug.Log("queryInventorySucceededEvent: " + inventory);

        // A null inventory leaves the previously stored one in place.
        if (inventory != null)
        {
            _inventory = inventory;
        }
    }

    private void queryInventoryFailedEvent(string error)
    {
        Debug.Log("queryInventoryFailedEvent: " + error);
    }

    private void purchaseSucceededEvent(Purchase purchase)
    {
        Debug.Log("purchaseSucceededEvent: " + purchase);

        // Only SKU_ADMOB triggers an action; any other SKU is only logged. No consume call is
        // made, so the admob purchase stays owned.
        switch (purchase.Sku)
        {
            case SKU_ADMOB:
                // Requires ManagerGoogle.Instance to exist when the callback arrives.
                ManagerGoogle.Instance.DisableAdmob();
                break;
        }
    }

    private void purchaseFailedEvent(int errorCode, string errorMessage)
    {
        Debug.Log("purchaseFailedEvent: " + errorMessage);
    }

    private void consumePurchaseSucceededEvent(Purchase purchase)
    {
        Debug.Log("consumePurchaseSucceededEvent: " + purchase);
    }

    private void consumePurchaseFailedEvent(string error)
    {
        Debug.Log("consumePurchaseFailedEvent: " + error);
    }

    #endregion
}
