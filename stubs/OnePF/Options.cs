// Plain stand-in for the OpenIAB billing plug-in's settings and records; there is no store here.
using System.Collections.Generic;

namespace OnePF
{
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

    public enum OptionsVerifyMode
    {
        VERIFY_EVERYTHING
    }

    public enum SearchStrategy
    {
        INSTALLER_THEN_BEST_FIT
    }

    public static class OpenIAB_Android
    {
        public const string STORE_GOOGLE = "google";
        public const string STORE_YANDEX = "yandex";
        public const string STORE_SLIDEME = "slideme";
    }

    /// <summary>
    /// Unlike OpenIAB's Purchase, which also carries order id, token, developer payload, signature
    /// and more, this one holds only the sku.
    /// </summary>
    public class Purchase
    {
        internal Purchase(string sku)
        {
            Sku = sku;
        }

        public string Sku { get; }

        public override string ToString()
        {
            return "Purchase " + Sku;
        }
    }

    /// <summary>
    /// Only Price is kept; OpenIAB's SkuDetails also carries title and description.
    /// </summary>
    public class SkuDetails
    {
        public string Price { get; internal set; }
    }

    /// <summary>Store details per product id. No store answers here, so none is ever made.</summary>
    public class Inventory
    {
        private readonly Dictionary<string, SkuDetails> skuDetails = new Dictionary<string, SkuDetails>();

        private Inventory()
        {
        }

        public SkuDetails GetSkuDetails(string sku)
        {
            SkuDetails details;
            return skuDetails.TryGetValue(sku, out details) ? details : null;
        }
    }
}
