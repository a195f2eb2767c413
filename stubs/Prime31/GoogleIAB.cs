// Stand-in for Prime31's Google Play billing plugin: answers unpaid; only a test may record a paid purchase.
using System.Collections.Generic;
using UnityEngine;

public static class GoogleIAB
{
    // For tests only: purchases the player owns, and the product details the store answers with.
    public static List<GooglePurchase> ownedPurchases = new List<GooglePurchase>();
    public static List<GoogleSkuInfo> skuDetails = new List<GoogleSkuInfo>();

    public static void init(string publicKey)
    {
        Debug.Log("GoogleIAB: init -> billing supported");
        GoogleIABManager.Get().RaiseBillingSupported();
    }

    public static void queryInventory(string[] skus)
    {
        Debug.Log("GoogleIAB: queryInventory " + skus.Length + " skus -> " + ownedPurchases.Count + " owned, " + skuDetails.Count + " with details");
        GoogleIABManager.Get().RaiseQueryInventorySucceeded(new List<GooglePurchase>(ownedPurchases), new List<GoogleSkuInfo>(skuDetails));
    }

    // Never records a purchase: nothing is paid here.
    public static void purchaseProduct(string sku)
    {
        Debug.Log("GoogleIAB: purchaseProduct " + sku + " -> failed, purchase not paid");
        GoogleIABManager.Get().RaisePurchaseFailed("purchase not paid", 1);
    }

    public static void consumeProduct(string sku)
    {
        GooglePurchase owned = ownedPurchases.Find(p => p.productId == sku);
        if (owned == null)
        {
            Debug.Log("GoogleIAB: consumeProduct " + sku + " -> failed, not owned");
            GoogleIABManager.Get().RaiseConsumePurchaseFailed("product not owned: " + sku);
            return;
        }
        ownedPurchases.Remove(owned);
        Debug.Log("GoogleIAB: consumeProduct " + sku + " -> consumed");
        GoogleIABManager.Get().RaiseConsumePurchaseSucceeded(owned);
    }
}
