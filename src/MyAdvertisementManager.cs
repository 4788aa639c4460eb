/*
 * Static entry points that log a message and then call a static method on a Java class through
 * AndroidJavaClass, either to show an ad or to read a flag. Each call builds a new
 * AndroidJavaClass, so nothing is cached or shared between calls. Three of the methods show their
 * ad only when a random roll falls below their argument.
 */
using UnityEngine;

public class MyAdvertisementManager
{
    //是否首次启动游戏
    public static bool isFirstInGame = true;

    //显示插页广告(传进来的参数代表广告出现概率)
    public static void OnShowInnerAds(int indexborder)
    {
        Debug.Log("lordetec--弹出插屏广告：" + indexborder);

        // Random.Range with int arguments returns 0 to 9, so an indexborder of 3 shows the ad 30%
        // of the time, 10 or more always shows it, and 0 or less never does.
        if (UnityEngine.Random.Range(0, 10) < indexborder)
        {
            // 插屏
            AndroidJavaClass jc = new AndroidJavaClass("org.roid.sharp.ILBridge");
            jc.CallStatic("mediaLoadInter");
        }
    }

    //显示banner广告(传进来的参数代表广告出现位置)
    public static void OnShowBannerAds(bool istop)
    {
        Debug.Log("lordetec--弹出Banner广告：" + istop.ToString());

        // Banner
        AndroidJavaClass jc = new AndroidJavaClass("org.roid.sharp.ILBridge");
        // The bool is passed to the Java method as its argument.
        jc.CallStatic("mediaLoadBanner", istop);
    }

    //显示原生插屏广告(传进来的参数代表广告出现概率)
    public static void OnShowNativeAds(int indexborder)
    {
        Debug.Log("lordetec--弹出原生插屏广告：" + indexborder);

        if (UnityEngine.Random.Range(0, 10) < indexborder)
        {
           // 插屏
            AndroidJavaClass jc = new AndroidJavaClass("org.roid.sharp.ILBridge");
            jc.CallStatic("mediaLoadNative");
        }
    }

    //获取广告开关
    public static int OnGetMediaFlag()
    {
        AndroidJavaClass jc = new AndroidJavaClass("org.roid.sharp.ILBridge");
        // Returns whatever int the Java method gives; its meaning is set on the Java side.
        return jc.CallStatic<int>("getMediaFlag");
    }

    //显示视频广告
    public static void OnShowVideoAds()
    {
        Debug.Log("lordetec--弹出视频广告：");
        AndroidJavaClass jc = new AndroidJavaClass("org.roid.sharp.ILBridge");
        jc.CallStatic("mediaLoadVideo");
    }

    //显示不可重复点击视频
    public static void OnShowConfirmVideoAds()
    {
        Debug.Log("lordetec--弹出视频广告：");
        AndroidJavaClass jc = new AndroidJavaClass("org.roid.sharp.ILBridge");
        jc.CallStatic("mediaLoadConfirmVideo");
    }

    //显示全屏视频广告
    public static void OnShowScreenVideoAds(int indexborder)
    {
        Debug.Log("lordetec--弹出全屏视频广告：" + indexborder);

        // Uses the same 0-to-9 roll as the interstitial call.
        if (UnityEngine.Random.Range(0, 10) < indexborder)
        {
            AndroidJavaClass jc = new AndroidJavaClass("org.roid.sharp.ILBridge");
            jc.CallStatic("mediaLoadInterVideo");
        }
    }

    //轮播banner
    public static void OnShowLoopBannerAds(bool istop)
    {
        Debug.Log("lordetec--弹出LoopBanner广告：" + istop.ToString());

        // Banner
        AndroidJavaClass jc = new AndroidJavaClass("org.roid.sharp.ILBridge");
        jc.CallStatic("mediaLoopBanner");
    }

    public static void Log(string msg)
    {
        Debug.Log(msg);
    }
}
