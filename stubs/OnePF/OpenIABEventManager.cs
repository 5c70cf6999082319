// Plain stand-in for the OpenIAB billing plug-in's callbacks; only OpenIAB raises them.
using System;

namespace OnePF
{
    /// <summary>
    /// Static billing events; only the four with Raise methods ever fire here, unlike the plug-in,
    /// which raises the rest too.
    /// </summary>
    public static class OpenIABEventManager
    {
        public static event Action billingSupportedEvent;
        public static event Action<string> queryInventoryFailedEvent;
        public static event Action<Purchase> purchaseSucceededEvent;
        public static event Action<int, string> purchaseFailedEvent;
#pragma warning disable 0067 // No store here: billing is always supported, nothing is listed or consumed.
        public static event Action<string> billingNotSupportedEvent;
        public static event Action<Inventory> queryInventorySucceededEvent;
        public static event Action<Purchase> consumePurchaseSucceededEvent;
        public static event Action<string> consumePurchaseFailedEvent;
#pragma warning restore 0067

        internal static void RaiseBillingSupported() => billingSupportedEvent?.Invoke();

        internal static void RaiseQueryInventoryFailed(string error) => queryInventoryFailedEvent?.Invoke(error);

        internal static void RaisePurchaseSucceeded(Purchase purchase) => purchaseSucceededEvent?.Invoke(purchase);

        internal static void RaisePurchaseFailed(int code, string message) => purchaseFailedEvent?.Invoke(code, message);
    }
}
