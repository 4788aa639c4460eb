/*
 * Shop page for the epic board tier. It marks boards already owned in ShopData.Bar3 as unlocked.
 * On unlock it spends GameConstant.NumberOfGoldToUnlockTheBar gold to grant a random board from
 * NoBar3. Every action rereads ShopData from disk, and an unlock saves it back, then broadcasts
 * ChangeKnife and AddTotalCoin so listeners refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class BarEpic : ShopGoods
{
    public BarType barType = BarType.Epic;
    public GameTool[] Tools;
    private ShopData sd;
    public override void Init()
    {
        base.Init();
        sd = AssetsManager.ReadShopData();
        SetLockKnife();
        SetTxt("1000金币解锁", "观看广告\n可得300金币");
        // An empty NoBar3 means nothing is left to unlock, so HideBtns(false) is called, the same
        // call made on the last purchase.
        if (sd.NoBar3.Count == 0)
        {
            HideBtns(false);
        }
    }

    public void SetLockKnife()
    {
        sd = AssetsManager.ReadShopData();
        for (int i = 0; i < Tools.Length; i++)
        {
            for (int j = 0; j < sd.Bar3.Count; j++)
            {
                if (sd.Bar3[j] == Tools[i].KnifeID)
                {
                    Tools[i].InitKnifes(true);
                }
            }
        }
    }

    public override void OnUnlockBtnClick()
    {
        sd = AssetsManager.ReadShopData();
        //看到底有没有1000金币，没有的话提示
        if (AssetsManager.ReadPlayerData().Golds < GameConstant.NumberOfGoldToUnlockTheBar)
        {
            MonoSingleton<HintLogUtil>.Instance.OpenHintBox("金币不足！");
            return;
        }
        // When this purchase takes the last remaining board, the same HideBtns call runs before
        // the unlock itself.
        if (sd.NoBar3.Count == 1)
        {
            HideBtns(false);
        }
        // The integer Random.Range excludes its upper bound. With three entries in NoBar3, ran is
        // 0, 1 or 2.
        int ran = UnityEngine.Random.Range(0, sd.NoBar3.Count);
        for (int i = 0; i < Tools.Length; i++)
        {
            if (sd.NoBar3[ran] == Tools[i].KnifeID)
            {
                Tools[i].InitKnifes(true);
                sd.AddBars3(Tools[i].KnifeID);
                // Saved straight after AddBars3, so the unlocked board is on disk before the
                // broadcasts let other listeners reread it.
                AssetsManager.SaveShopData(sd);
                EventCenter.Broadcast(EventDefine.ChangeKnife);
                // Gold is deducted by broadcasting a negative amount, here -1000.
                EventCenter.Broadcast<int>(EventDefine.AddTotalCoin, -GameConstant.NumberOfGoldToUnlockTheBar);
                return;
            }
        }
    }

    public override void SetTxt(string lockHint = "1000金币解锁", string advHint = "观看广告\n可得300金币")
    {
        base.SetTxt(lockHint, advHint);
    }

    public override void OnAdvBtnClick()
    {
        MyAdvertisementManager.Log("sasa--BarEpic--OnAdvBtnClick");
        
        AdvertisementManager.instance.WatchVideo(() =>
        {
            // The 300 coins are granted only inside the callback that WatchVideo invokes.
            EventCenter.Broadcast<int>(EventDefine.AddTotalCoin, 300);
        });
    }
}
