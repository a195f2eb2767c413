// Stand-in for Prime31's Google Play billing event manager: raises each billing event on the next frame.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GoogleIABManager : MonoBehaviour
{
    public static event Action billingSupportedEvent;
    // Never raised: billing is always supported, nothing is ever paid, and inventory always answers.
#pragma warning disable CS0067
    public static event Action<string> billingNotSupportedEvent;
    public static event Action<GooglePurchase> purchaseSucceededEvent;
    public static event Action<string> queryInventoryFailedEvent;
#pragma warning restore CS0067
    public static event Action<string, int> purchaseFailedEvent;
    public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
    public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
    public static event Action<string> consumePurchaseFailedEvent;

    static GoogleIABManager instance;

    // The live manager; made again on a new GameObject when the last one was destroyed.
    public static GoogleIABManager Get()
    {
        if (instance == null)
        {
            GameObject go = new GameObject("GoogleIABManager");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<GoogleIABManager>();
        }
        return instance;
    }

    // Callers subscribe after calling GoogleIAB, so each event waits one frame.
    IEnumerator NextFrame(Action raise)
    {
        yield return null;
        raise();
    }

    public void RaiseBillingSupported()
    {
        StartCoroutine(NextFrame(() => { if (billingSupportedEvent != null) billingSupportedEvent(); }));
    }

    public void RaisePurchaseFailed(string error, int response)
    {
        StartCoroutine(NextFrame(() => { if (purchaseFailedEvent != null) purchaseFailedEvent(error, response); }));
    }

    public void RaiseQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        StartCoroutine(NextFrame(() => { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(purchases, skus); }));
    }

    public void RaiseConsumePurchaseSucceeded(GooglePurchase purchase)
    {
        StartCoroutine(NextFrame(() => { if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(purchase); }));
    }

    public void RaiseConsumePurchaseFailed(string error)
    {
        StartCoroutine(NextFrame(() => { if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(error); }));
    }
}
