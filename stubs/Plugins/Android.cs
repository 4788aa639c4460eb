// Stand-in for the Android side that AndroidJavaClass reaches: the ad SDK's bridge, which logs
// each ad shown and completes a rewarded video on a later frame through the callback it was
// given, and the billing helpers, which answer unpaid. Only a test's own call completes a purchase.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.AndroidSide;

[assembly: InternalsVisibleTo("Tests")]

namespace UnityEngine
{
    /// <summary>Calls the static members of the Java class of that name, as the device would.</summary>
    public class AndroidJavaClass
    {
        static readonly Dictionary<string, Type> classes = new Dictionary<string, Type>
        {
            { "org.roid.sharp.ILBridge", typeof(AdBridge) },
            { "org.roid.purchase.PurchaseHelper", typeof(PurchaseHelper) },
            { "org.roid.m4399.billing.M4399BillingManager", typeof(BillingManager) },
        };
        readonly Type javaClass;

        public AndroidJavaClass(string className)
        {
            if (!classes.TryGetValue(className, out javaClass)) throw new Exception("java.lang.ClassNotFoundException: " + className);
        }

        public void CallStatic(string methodName, params object[] args) => CallStatic<object>(methodName, args);
        public T CallStatic<T>(string methodName, params object[] args)
        {
            MethodInfo m = javaClass.GetMethod(methodName, BindingFlags.Public | BindingFlags.Static)
                ?? throw new Exception("java.lang.NoSuchMethodError: " + methodName);
            return (T)m.Invoke(null, args);
        }

        public void SetStatic<T>(string fieldName, T value) => javaClass.GetField(fieldName).SetValue(null, value);
    }
}

namespace UnityEngine.AndroidSide
{
    /// <summary>The ad SDK (org.roid.sharp.ILBridge).</summary>
    public static class AdBridge
    {
        public static readonly List<string> shown = new List<string>();
        public static int mediaFlag;
        static string callbackObject, callbackMethod;

        static void Show(string ad) { shown.Add(ad); Debug.Log("ad shown: " + ad); }

        public static void setVideoCompleteCallback(string objectName, string methodName, string rewardId)
        {
            callbackObject = objectName;
            callbackMethod = methodName;
        }

        public static void mediaLoadVideo() { Show("video"); CompleteVideo(); }
        public static void mediaLoadConfirmVideo() { Show("confirm video"); CompleteVideo(); }
        public static void mediaLoadInter() => Show("interstitial");
        public static void mediaLoadNative() => Show("native");
        public static void mediaLoadInterVideo() => Show("full-screen video");
        public static void mediaLoadBanner(bool top) => Show(top ? "banner top" : "banner bottom");
        public static void mediaLoopBanner() => Show("loop banner");
        public static int getMediaFlag() => mediaFlag;

        // The video plays to its end and the SDK calls back on a later frame.
        static void CompleteVideo()
        {
            string objectName = callbackObject, methodName = callbackMethod;
            if (objectName == null) return;
            Engine.Later(Engine.FrameTime, () => GameObject.Find(objectName)?.SendMessage(methodName));
        }
    }

    /// <summary>The purchase helper (org.roid.purchase.PurchaseHelper): nothing was ever paid here.</summary>
    public static class PurchaseHelper
    {
        public static string purchaseObject;
        public static string purchaseFunction;

        /// <summary>Restores unfinished orders: there are none, so no callback.</summary>
        public static void addPurchase() => Debug.Log("billing: no unfinished purchase");

        /// <summary>For tests only: the store reports the product paid.</summary>
        internal static void CompletePurchase(string productId) => GameObject.Find(purchaseObject)?.SendMessage(purchaseFunction, productId);
    }

    /// <summary>The billing manager: every payment is left unpaid, with no callback.</summary>
    public static class BillingManager
    {
        public static readonly List<string> requests = new List<string>();
        public static void payNew(string productId) { requests.Add(productId); Debug.Log("billing: " + productId + " unpaid"); }
    }
}
