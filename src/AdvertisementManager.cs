/*
 * Bridges to Android Java classes through AndroidJavaClass for rewarded video ads and in-app
 * purchases. Each request stores one C# callback in a field. It then registers this GameObject's
 * name and a callback method name with the Java side, so the Java side can call back into this
 * object. Only one callback of each kind is held at a time, so a new request replaces the pending
 * one. Init must run before the static instance field is usable.
 */
using UnityEngine;
using System;

public class AdvertisementManager : MonoSingleton<AdvertisementManager>
{
    public static AdvertisementManager instance;
    /// <summary>
    /// Reward callback; each WatchVideo call overwrites it, so only the most recent request is
    /// rewarded.
    /// </summary>
    private Action myAct;
    /// <summary>
    /// 内购成功的回调
    /// </summary>
    private Action purchaseAct;

    public void Init()
    {
        instance = this;
        MyAdvertisementManager.Log("lordetec--AdvertisementManager--Init:" + gameObject.name);
    }
    public void WatchVideo( Action act)
    {
        myAct=act;
        AndroidJavaClass jc = new AndroidJavaClass("org.roid.sharp.ILBridge");
        // Registers the object name and the WatchVideoFinish method name before the ad is shown,
        // so completion is routed back to this object.
        jc.CallStatic("setVideoCompleteCallback", new object[] { gameObject.name, "WatchVideoFinish", "rewardId" });
        MyAdvertisementManager.OnShowVideoAds();
    }
    // 激励-视频成功播放的回调
    void WatchVideoFinish()
    {
        MyAdvertisementManager.Log("lordetec--AdvertisementManager--视频观看成功回调");
        if (myAct != null)
        {
            myAct();
        }
    }



    /// <summary>
    /// 内购
    /// </summary>
    /// <param name="productid"></param>
    /// <param name="act"></param>
    public void PurchaseProducts(string productid,Action act)
    {
        purchaseAct = act;
        AndroidJavaClass jc = new AndroidJavaClass("org.roid.purchase.PurchaseHelper");
        // Both routing fields are set before payNew is called, so success reaches
        // PurchaseProductsSuccess; StartAddPurchase routes restored orders to the same method.
        jc.SetStatic<string>("purchaseObject", gameObject.name);
        jc.SetStatic<string>("purchaseFunction", "PurchaseProductsSuccess");

        AndroidJavaClass jc2 = new AndroidJavaClass("org.roid.m4399.billing.M4399BillingManager");
        jc2.CallStatic("payNew", new object[] { productid });
    }
    // 成功购买一个产品的回调
    void PurchaseProductsSuccess(string id)
    {
        Debug.Log("lordetec--成功购买产品的ID是：" + id);
        if (purchaseAct != null)
        {
            purchaseAct();
        }
    }

    /// <summary>
    /// 补单
    /// </summary>
    public void StartAddPurchase(Action act)
    {
        Debug.Log("lordetec--开始补单");
        this.purchaseAct = act;
        AndroidJavaClass jc = new AndroidJavaClass("org.roid.purchase.PurchaseHelper");
        jc.SetStatic<string>("purchaseObject", gameObject.name);
        jc.SetStatic<string>("purchaseFunction", "PurchaseProductsSuccess");

        jc.CallStatic("addPurchase");
    }
}
