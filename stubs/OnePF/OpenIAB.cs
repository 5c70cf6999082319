// Plain stand-in for the OpenIAB billing plug-in: there is no store here, so nothing is ever paid
// for; every purchase fails unless a test has armed one with PayNextPurchase.
using System.Collections.Generic;

namespace OnePF
{
    public static class OpenIAB
    {
        private const int NotPaid = -1;

        private static readonly List<string> paidPurchases = new List<string>();

        public static void init(Options options)
        {
            Log("initialized");
            OpenIABEventManager.RaiseBillingSupported();
        }

        /// <summary>There is no store here to map the sku to.</summary>
        public static void mapSku(string sku, string storeName, string storeSku)
        {
        }

        public static void queryInventory(string[] skus)
        {
            OpenIABEventManager.RaiseQueryInventoryFailed("no store here");
        }

        public static void purchaseProduct(string sku, string developerPayload)
        {
            if (paidPurchases.Remove(sku))
            {
                Log("purchase of " + sku + " paid (armed by a test)");
                OpenIABEventManager.RaisePurchaseSucceeded(new Purchase(sku));
            }
            else
            {
                Log("purchase of " + sku + " not paid: no store here");
                OpenIABEventManager.RaisePurchaseFailed(NotPaid, "no store here, " + sku + " was not paid for");
            }
        }

        /// <summary>Test hook (Tests assembly only): the next purchase of <paramref name="sku"/>, one only, succeeds.</summary>
        internal static void PayNextPurchase(string sku)
        {
            paidPurchases.Add(sku);
        }

        private static void Log(string message)
        {
            UnityEngine.Debug.Log("OpenIAB: " + message);
        }
    }
}
