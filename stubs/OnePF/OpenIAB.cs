// Stands in for OpenIAB (OnePF) billing: plain and unpaid; purchases fail unless a test itself sets testPays.
using System;
using System.Collections.Generic;

namespace OnePF
{
    public enum OptionsVerifyMode { VERIFY_EVERYTHING }

    public enum SearchStrategy { INSTALLER_THEN_BEST_FIT }

    public static class OpenIAB_Android
    {
        public const string STORE_GOOGLE = "com.google.play";
    }

    public class Options
    {
        public OptionsVerifyMode verifyMode;
        public string[] prefferedStoreNames;
        public string[] availableStoreNames;
        public Dictionary<string, string> storeKeys;
        public SearchStrategy storeSearchStrategy;
    }

    public class SkuDetails
    {
        public string Price { get; private set; }
    }

    public class Purchase
    {
        public string Sku { get; private set; }

        public static Purchase CreateFromSku(string sku)
        {
            return new Purchase { Sku = sku };
        }

        public override string ToString() { return "Purchase " + Sku; }
    }

    /// <summary>An inventory that owns nothing and has no prices.</summary>
    public class Inventory
    {
        public List<string> GetAllOwnedSkus() { return new List<string>(); }
        public Purchase GetPurchase(string sku) { return null; }
        public SkuDetails GetSkuDetails(string sku) { return null; }
    }

    public static class OpenIABEventManager
    {
#pragma warning disable 67 // the three failure events are never raised here
        public static event Action billingSupportedEvent;
        public static event Action<string> billingNotSupportedEvent;
        public static event Action<Inventory> queryInventorySucceededEvent;
        public static event Action<string> queryInventoryFailedEvent;
        public static event Action<Purchase> purchaseSucceededEvent;
        public static event Action<int, string> purchaseFailedEvent;
        public static event Action<Purchase> consumePurchaseSucceededEvent;
        public static event Action<string> consumePurchaseFailedEvent;
#pragma warning restore 67

        internal static void BillingSupported() { if (billingSupportedEvent != null) billingSupportedEvent(); }
        internal static void QueryInventorySucceeded(Inventory i) { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(i); }
        internal static void PurchaseSucceeded(Purchase p) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(p); }
        internal static void PurchaseFailed(int code, string message) { if (purchaseFailedEvent != null) purchaseFailedEvent(code, message); }
        internal static void ConsumeSucceeded(Purchase p) { if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(p); }
    }

    public static class OpenIAB
    {
        /// <summary>Set only by a test's own call: purchases then succeed. False after ResetStandIn.</summary>
        public static bool testPays;

        internal static void ResetStandIn()
        {
            testPays = false;
        }

        /// <summary>
        /// Ignored here, unlike OpenIAB, which maps the SKU for that store.
        /// </summary>
        public static void mapSku(string sku, string storeName, string storeSku) { }

        public static void init(Options options)
        {
            // Billing is reported supported at once, whatever the options; OpenIAB connects to a
            // store asynchronously.
            OpenIABEventManager.BillingSupported();
        }

        public static void queryInventory(string[] skus)
        {
            // Always succeeds with an empty inventory and ignores the SKUs, unlike OpenIAB, which
            // queries the store.
            OpenIABEventManager.QueryInventorySucceeded(new Inventory());
        }

        public static void purchaseProduct(string sku, string developerPayload)
        {
            // No purchase screen opens: the result comes at once, and it is a failure with code -1
            // unless testPays is set.
            if (testPays) OpenIABEventManager.PurchaseSucceeded(Purchase.CreateFromSku(sku));
            else OpenIABEventManager.PurchaseFailed(-1, "Billing is unavailable: purchase of " + sku + " not made");
        }

        public static void consumeProduct(Purchase purchase)
        {
            OpenIABEventManager.ConsumeSucceeded(purchase);
        }
    }
}
