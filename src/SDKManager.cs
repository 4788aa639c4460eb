/*
 * Stores a string passed to GetNameID and grants an ad reward. After a video, eight pooled coins
 * spawn under this transform and scatter with DOTween, and 300 gold is broadcast. A TimeSvc task
 * then flies the coins to CoinMoveToNode and despawns them.
 */
using DG.Tweening;
using Lean.Pool;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SDKManager : MonoSingleton<SDKManager>
{
    public Transform CoinMoveToNode;
    public static string NameID;
    public void Init()
    {
    }

    public void TestMed(string str)
    {
        Debug.Log(str);
    }
    //得到nameID的函数，来自java文件
    public void GetNameID(string str)
    {
        // Static, so the value is shared by every instance and survives scene changes.
        NameID = str;
        Debug.Log("当前的NameID为：" + str);
    }

    public void WatchAds()
    {
        AdvertisementManager.instance.WatchVideo(GetAdsAward);
    }

    public void GetAdsAward()
    {
        InitCoin(this.transform);
    }


    private void InitCoin(Transform tf)
    {
        List<GameObject> Coins = new List<GameObject>();
        MonoSingleton<AudioSvc>.Instance.PlayUIAudio(AssetsManager.GetAssets().PsClaim);
        for (int i = 0; i < 8; i++)
        {
            GameObject gm = LeanPool.Spawn(AssetsManager.GetAssets().Coin, tf);
            gm.transform.localPosition = new Vector3(0.8f, 0.8f, 0.8f);
            Coins.Add(gm);
        }

        foreach (GameObject i in Coins)
        {
            // Scatters each coin up to 200 units either way in x and y, in the parent's local
            // space.
            Vector3 p = new Vector3(UnityEngine.Random.Range(-200.0f, 200.0f), UnityEngine.Random.Range(-200f, 200f), 0.0f);
            i.transform.DOLocalMove(p, 0.3f);
        }
        // Gold is credited at once, before the coins finish flying back.
        EventCenter.Broadcast<int>(EventDefine.AddTotalCoin, 300);
        // The delay is passed as 0.8 * 1000 = 800, after the 0.3 s scatter tweens have ended.
        MonoSingleton<TimeSvc>.Instance.AddTimeTask((int tid) =>
        {
            foreach(GameObject i in Coins)
            {
                i.transform.DOMove(CoinMoveToNode.position, 0.6f);
                // The despawn is delayed by 0.6 s to match the DOMove duration, so each coin
                // leaves the screen only when it arrives.
                LeanPool.Despawn(i, 0.6f);
            }
        }, 0.8 * 1000);
    }
}
