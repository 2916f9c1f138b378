// Stand-in for the billing service (UnityEngine.Purchasing): the store lists the products asked
// for at the prices the host gives it and declines every purchase; only a test's own call to
// PayNextPurchase makes one go through.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public class Product
    {
        public string id;
        public string price;
    }

    public interface IStoreListener
    {
        void OnInitialized(List<Product> products);
        void OnPurchased(Product product);
        void OnPurchaseFailed(Product product, string reason);
    }

    public static class UnityPurchasing
    {
        /// <summary>Store prices by product id, given by the host.</summary>
        public static Dictionary<string, string> prices = new Dictionary<string, string>();
        static IStoreListener listener;
        static List<Product> products = new List<Product>();
        static bool payNext;

        public static void Initialize(IStoreListener storeListener, params string[] productIds)
        {
            listener = storeListener;
            products = productIds.Select(id => new Product { id = id, price = prices.GetValueOrDefault(id, "") }).ToList();
            listener.OnInitialized(products);
        }

        public static void Purchase(string productId)
        {
            var product = products.First(p => p.id == productId);
            if (payNext) listener.OnPurchased(product);
            else listener.OnPurchaseFailed(product, "declined");
            payNext = false;
        }

        public static void PayNextPurchase() => payNext = true;
        internal static void Reset() => payNext = false;
    }
}
