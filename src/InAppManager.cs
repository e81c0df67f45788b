/*
 * Wraps the OpenIAB billing plugin in a singleton that maps the Android SKUs, starts the Google
 * store in Start and reacts to the plugin's static events. Handlers are attached in OnEnable and
 * detached in OnDisable, so events arrive only while the component is enabled. Once billing is
 * reported as supported, the inventory for every Android SKU is queried and each owned purchase is
 * consumed, so purchases behave as consumables. A purchase stores one callback in a shared field,
 * and the success or failure event later invokes it; GetPrice reads the last inventory received.
 */
using System;
using System.Collections.Generic;
using OnePF;
using UnityEngine;
using OpenIAB_Android = OnePF.OpenIAB_Android;

/// <summary>
/// Result handed to a purchase callback; success is true only when it comes from the
/// purchase-succeeded event.
/// </summary>
public class PurchaseCallBack
{
    #region Public properties.

    public bool success;

    #endregion
}

public class InAppManager : Singleton<InAppManager>
{
    #region Private members.

    private bool _isInitialized;

    #endregion

    #region Unity methods.

    private void OnEnable()
    {
        OpenIABEventManager.billingSupportedEvent += billingSupportedEvent;
        OpenIABEventManager.billingNotSupportedEvent += billingNotSupportedEvent;
        OpenIABEventManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        OpenIABEventManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
        OpenIABEventManager.purchaseSucceededEvent += purchaseSucceededEvent;
        OpenIABEventManager.purchaseFailedEvent += purchaseFailedEvent;
        OpenIABEventManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
        OpenIABEventManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
    }

    private void OnDisable()
    {
        // These lines mirror OnEnable one for one; a handler left attached would keep the static
        // event holding a reference to this object after it is disabled.
        OpenIABEventManager.billingSupportedEvent -= billingSupportedEvent;
        OpenIABEventManager.billingNotSupportedEvent -= billingNotSupportedEvent;
        OpenIABEventManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        OpenIABEventManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
        OpenIABEventManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        OpenIABEventManager.purchaseFailedEvent -= purchaseFailedEvent;
        OpenIABEventManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
        OpenIABEventManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
    }

    private void Start()
    {
        foreach (var s in skuListAndroid)
        {
            // Each SKU is mapped to the same name in the Google store, so game code and store use
            // the same identifiers.
            OpenIAB.mapSku(s, OpenIAB_Android.STORE_GOOGLE, s);
        }
        // Only the Google store is allowed and preferred, with full verification requested;
        // lincenseKey is read here, so it needs its value before Start runs init.
        var options = new Options
        {
            verifyMode = OptionsVerifyMode.VERIFY_EVERYTHING,
            prefferedStoreNames = new[] {OpenIAB_Android.STORE_GOOGLE},
            availableStoreNames = new[] {OpenIAB_Android.STORE_GOOGLE},
            storeKeys =
                new Dictionary<string, string> {{OpenIAB_Android.STORE_GOOGLE, lincenseKey}},
            storeSearchStrategy = SearchStrategy.INSTALLER_THEN_BEST_FIT
        };
        OpenIAB.init(options);
    }

    #endregion

    public string lincenseKey;
    public List<string> skuListAndroid;
    public List<string> skuListIOS;
    public List<string> skuListWP;
    /// <summary>
    /// Holds one callback at a time; a later purchase replaces it, and it is not cleared after it
    /// is invoked.
    /// </summary>
    private Action<PurchaseCallBack> inAppCallback;
    private Inventory _inventory;

    public void QueryInventory(string[] skus)
    {
        OpenIAB.queryInventory(skus);
    }

    public void PurchaseProduct(string sku, Action<PurchaseCallBack> callback)
    {
        // A null callback does not clear the stored one, so the result of this purchase goes to
        // whichever callback was stored last.
        if (callback != null)
        {
            inAppCallback = callback;
        }
        OpenIAB.purchaseProduct(sku, string.Empty);
    }

    public void ConsumeProduct(Purchase purchase)
    {
        OpenIAB.consumeProduct(purchase);
    }

    public void ConsumeProduct(string sku)
    {
        // Builds a Purchase from the SKU alone, for use when no Purchase object from the store is
        // at hand.
        OpenIAB.consumeProduct(Purchase.CreateFromSku(sku));
    }

    #region Event callback.

    private void billingSupportedEvent()
    {
        _isInitialized = true;
        Debug.Log(EncryptManager.decode("AQYBQgoGDjAeFR5BARwKCzETF0AH"));
        // The inventory query starts only after billing is confirmed, so GetPrice returns null
        // until queryInventorySucceededEvent arrives.
        QueryInventory(skuListAndroid.ToArray());
    }

    private void billingNotSupportedEvent(string error)
    {
        Debug.Log(EncryptManager.decode("AQYBQgoGDi0EET1bAxgAHQAAFmsFFQ8XXw4=") + error);
    }

    private void queryInventorySucceededEvent(Inventory inventory)
    {
        _inventory = inventory;
        // Every SKU owned at query time is consumed right away, through the same path used after a
        // new purchase.
        foreach (var s in inventory.GetAllOwnedSkus())
        {
            ConsumeProduct(inventory.GetPurchase(s));
        }
    }

    /// <summary>
    /// Returns the store's price string for sku, or null when no inventory has arrived yet or the
    /// inventory holds no details for that SKU.
    /// </summary>
    public string GetPrice(string sku)
    {
        if (_inventory == null)
        {
            return null;
        }

        var details = _inventory.GetSkuDetails(sku);
        if (details == null)
        {
            return null;
        }

        return details.Price;
    }

    private void queryInventoryFailedEvent(string error)
    {
        Debug.Log(EncryptManager.decode("EhoIXBohBxUOCxpBAREpDh0JF0o2BgQNERRE") + error);
    }

    private void purchaseSucceededEvent(Purchase purchase)
    {
        Debug.Log(EncryptManager.decode("ExofTQsJGgY4EA1NFg0LChAgBEsdBFtD") + purchase);
        // The purchase is consumed before the caller is told, so the same SKU can be bought again.
        ConsumeProduct(purchase);
        if (inAppCallback != null)
        {
            PurchaseCallBack pc = new PurchaseCallBack();
            pc.success = true;
            inAppCallback(pc);
        }
    }

    /// <summary>
    /// A failure reports success as false to the stored callback; errorCode is not passed on.
    /// </summary>
    private void purchaseFailedEvent(int errorCode, string errorMessage)
    {
        Debug.Log(EncryptManager.decode("ExofTQsJGgYtBAdCFgwqGRELBhRT") + errorMessage);
        if (inAppCallback != null)
        {
            PurchaseCallBack pc = new PurchaseCallBack();
            pc.success = false;
            inAppCallback(pc);
        }
    }

    private void consumePurchaseSucceededEvent(Purchase purchase)
    {
        Debug.Log(EncryptManager.decode("AAADXRYFDDMeFw1GEhsKPAEGEUsWFAQHIFgBCxJfTg==") + purchase);
    }

    private void consumePurchaseFailedEvent(string error)
    {
        Debug.Log(EncryptManager.decode("AAADXRYFDDMeFw1GEhsKKRUMHksXNRcGC1peRQ==") + error);
    }

    #endregion
}
