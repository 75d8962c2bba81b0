// Stand-in for the Prime31 store billing plug-in (outside code, not rebuilt): product data for the ids asked; purchases answer unpaid unless a test says otherwise.
using System;
using System.Collections.Generic;

namespace Prime31
{
    public static class GoogleIAB
    {
        // Test switch: only a test may set it; while false every purchase answers unpaid.
        public static bool TestPurchasesPaid { get; set; }
        // What the game sent, in order.
        public static readonly List<string> Purchases = new List<string>();
        public static readonly List<string> ConsumedProducts = new List<string>();

        internal static bool initialized;
        internal static readonly HashSet<string> knownProducts = new HashSet<string>();

        public static void init(string publicKey) => initialized = !string.IsNullOrEmpty(publicKey);
        public static void setAutoVerifySignatures(bool shouldVerify) { }
        public static void consumeProduct(string sku) => ConsumedProducts.Add(sku);
    }

    public class IAPProduct
    {
        public string productId;
    }

    public static class IAP
    {
        // Answers null while billing is not set up, else one product for each id asked.
        public static void requestProductData(string[] iosProductIdentifiers, string[] androidSkus, Action<List<IAPProduct>> completionHandler)
        {
            if (!GoogleIAB.initialized) { completionHandler(null); return; }
            var list = new List<IAPProduct>();
            foreach (var sku in androidSkus)
            {
                GoogleIAB.knownProducts.Add(sku);
                list.Add(new IAPProduct { productId = sku });
            }
            completionHandler(list);
        }

        public static void purchaseConsumableProduct(string productId, Action<bool, string> completionHandler)
        {
            GoogleIAB.Purchases.Add(productId);
            if (!GoogleIAB.knownProducts.Contains(productId)) completionHandler(false, "unknown product " + productId);
            else if (!GoogleIAB.TestPurchasesPaid) completionHandler(false, "purchase not paid");
            else completionHandler(true, productId);
        }
    }
}
