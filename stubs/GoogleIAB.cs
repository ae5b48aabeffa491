// Stand-in for the Prime31 Google Play billing plug-in. It answers unpaid: the inventory holds no
// purchase and no price, and only a test's own call to completePurchase buys a product.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GooglePurchase
{
    public string productId;
}

public class GoogleSkuInfo
{
    public string price;
}

public static class GoogleIABManager
{
    public static Action billingSupportedEvent;
    public static Action<string> billingNotSupportedEvent;
    public static Action<GooglePurchase> purchaseSucceededEvent;
    public static Action<string, int> purchaseFailedEvent;
    public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
    public static Action<string> queryInventoryFailedEvent;
    public static Action<GooglePurchase> consumePurchaseSucceededEvent;
    public static Action<string> consumePurchaseFailedEvent;
}

public static class GoogleIAB
{
    static readonly HashSet<string> bought = new HashSet<string>();

    public static void init(string publicKey) => Debug.Log("GoogleIAB.init");

    public static void queryInventory(string[] skus) =>
        GoogleIABManager.queryInventorySucceededEvent?.Invoke(new List<GooglePurchase>(), skus.Select(s => new GoogleSkuInfo()).ToList());

    public static void consumeProduct(string productId)
    {
        if (bought.Remove(productId))
            GoogleIABManager.consumePurchaseSucceededEvent?.Invoke(new GooglePurchase { productId = productId });
        else
            GoogleIABManager.consumePurchaseFailedEvent?.Invoke("not bought: " + productId);
    }

    /// <summary>For tests only: the store has taken the payment for productId.</summary>
    public static void completePurchase(string productId)
    {
        bought.Add(productId);
        GoogleIABManager.purchaseSucceededEvent?.Invoke(new GooglePurchase { productId = productId });
    }
}

namespace Prime31
{
    public static class Utils
    {
        public static void logObject(object obj) => Debug.Log(obj is IEnumerable items ? string.Join(", ", items.Cast<object>()) : obj);
    }
}
