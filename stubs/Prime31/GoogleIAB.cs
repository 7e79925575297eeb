// Stand-in for Prime31's Google Play in-app billing plugin (GoogleIAB, GoogleIABManager, GooglePurchase, GoogleSkuInfo).
// There is no store and no payment here: billing is supported, every purchase the game asks for ends unpaid
// (purchaseFailedEvent, response 1 "user canceled"; 7 "already owned" for a product still owned), the inventory lists only
// owned purchases and no product details. Only a test's own call TestCompletePurchase makes a purchase; events are raised at once.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
    public class GooglePurchase
    {
        public string productId;
        public string purchaseToken;
        public string type;

        public override string ToString() { return "<GooglePurchase> productId: " + productId + ", type: " + type + ", purchaseToken: " + purchaseToken; }
    }

    public class GoogleSkuInfo
    {
        public string productId;
        public string price;
    }

    public static class GoogleIABManager
    {
        public static event Action billingSupportedEvent;
        public static event Action<string> billingNotSupportedEvent;
        public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
        public static event Action<string> queryInventoryFailedEvent;
        public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
        public static event Action<GooglePurchase> purchaseSucceededEvent;
        public static event Action<string, int> purchaseFailedEvent;
        public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
        public static event Action<string> consumePurchaseFailedEvent;

        // Each handler runs on its own; an exception in one is logged, as the engine logs a failing message handler.
        static void Raise(Delegate d, params object[] args)
        {
            if (d == null) return;
            foreach (var h in d.GetInvocationList())
            {
                try { h.DynamicInvoke(args); }
                catch (System.Reflection.TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            }
        }

        internal static void BillingSupported() { Raise(billingSupportedEvent); }
        internal static void InventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) { Raise(queryInventorySucceededEvent, purchases, skus); }
        internal static void PurchaseSucceeded(GooglePurchase purchase) { Raise(purchaseSucceededEvent, purchase); }
        internal static void PurchaseFailed(string error, int response) { Raise(purchaseFailedEvent, error, response); }
        internal static void ConsumeSucceeded(GooglePurchase purchase) { Raise(consumePurchaseSucceededEvent, purchase); }
        internal static void ConsumeFailed(string error) { Raise(consumePurchaseFailedEvent, error); }
    }

    public static class GoogleIAB
    {
        // Purchases owned by the user: only TestCompletePurchase adds one; consuming removes it.
        static readonly List<GooglePurchase> owned = new List<GooglePurchase>();
        static bool autoVerifySignatures = true;

        public static void init(string publicKey)
        {
            Debug.Log("[billing stand-in] init");
            GoogleIABManager.BillingSupported();
        }

        public static void setAutoVerifySignatures(bool shouldVerify) { autoVerifySignatures = shouldVerify; }

        public static void queryInventory(string[] skus)
        {
            var found = new List<GooglePurchase>();
            foreach (var p in owned.ToArray())
                if (Array.IndexOf(skus, p.productId) >= 0) found.Add(p);
            Debug.Log("[billing stand-in] queryInventory: " + skus.Length + " products asked, " + found.Count + " owned");
            GoogleIABManager.InventorySucceeded(found, new List<GoogleSkuInfo>());
        }

        public static void purchaseProduct(string sku)
        {
            if (owned.Exists(p => p.productId == sku))
            {
                Debug.Log("[billing stand-in] purchase " + sku + ": already owned");
                GoogleIABManager.PurchaseFailed("Item already owned: " + sku, 7);
                return;
            }
            Debug.Log("[billing stand-in] purchase " + sku + ": unpaid");
            GoogleIABManager.PurchaseFailed("User canceled: no payment is made on this machine", 1);
        }

        public static void consumeProduct(string sku)
        {
            var p = owned.Find(x => x.productId == sku);
            if (p == null)
            {
                GoogleIABManager.ConsumeFailed("Item not owned: " + sku);
                return;
            }
            owned.Remove(p);
            Debug.Log("[billing stand-in] consumed " + sku);
            GoogleIABManager.ConsumeSucceeded(p);
        }

        public static void consumeProducts(string[] skus)
        {
            foreach (var sku in skus) consumeProduct(sku);
        }

        // ---- for tests only: the one way a purchase is ever made ----
        public static GooglePurchase TestCompletePurchase(string productId)
        {
            var p = new GooglePurchase { productId = productId, type = "inapp", purchaseToken = "test-token-" + Guid.NewGuid().ToString("N") };
            owned.Add(p);
            paid.Add(productId);
            Debug.Log("[billing stand-in] test completed purchase " + productId);
            GoogleIABManager.PurchaseSucceeded(p);
            return p;
        }

        public static void TestForgetPurchases() { owned.Clear(); paid.Clear(); }

        // The paid purchases that a game server may credit once each (the stand-in servers ask here for the receipt).
        static readonly List<string> paid = new List<string>();
        public static bool TakePaidPurchase(string productId) { return paid.Remove(productId); }
    }
}
