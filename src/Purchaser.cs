using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Sells remove-ads and the hint packs of 5, 25, 100 and 250 through the store.
/// </summary>
public class Purchaser : MonoBehaviour, IStoreListener
{
    public static Purchaser Instance;

    // Remove-ads first, then the hint packs; GetPrices keeps this order.
    static readonly string[] productIds = { "remove_ads", "hints_5", "hints_25", "hints_100", "hints_250" };
    List<Product> products = new List<Product>();

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            UnityPurchasing.Initialize(this, productIds);
        }
    }

    public void OnInitialized(List<Product> products)
    {
        this.products = products;
    }

    /// <summary>
    /// Store prices in product order; empty until the store is ready.
    /// </summary>
    public List<string> GetPrices()
    {
        return products.ConvertAll(p => p.price);
    }

    public void BuyHints(int hints)
    {
        UnityPurchasing.Purchase("hints_" + hints);
    }

    public void BuyRemoveAds()
    {
        UnityPurchasing.Purchase(productIds[0]);
    }

    public void OnPurchased(Product product)
    {
        if (product.id == productIds[0])
        {
            PlayerPrefs.SetInt("Noads", 1);
            AdsManager.Instance.HideBanner();
            return;
        }
        int hints = PlayerPrefs.GetInt("Hint") + int.Parse(product.id.Substring("hints_".Length));
        PlayerPrefs.SetInt("Hint", hints);
        UIManager.Instance.SetHintText(hints);
    }

    public void OnPurchaseFailed(Product product, string reason)
    {
        Debug.Log("Purchase of " + product.id + " failed: " + reason);
    }
}
