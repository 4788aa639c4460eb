/*
 * Shop panel for the rare tool group, backed by the Bar2 and NoBar2 lists of the shop data. Init
 * shows owned tools as unlocked and hides the buttons when NoBar2 is empty. The unlock button
 * checks gold, picks one random locked ID, unlocks the matching tool, saves and broadcasts
 * ChangeKnife plus the coin cost. The ad button grants 300 coins after a video.
 */
using UnityEngine;
using UnityEngine.UI;

public class BarRare : ShopGoods
{
    public BarType barType = BarType.Rare;
    public GameTool[] Tools;
    private ShopData sd;
    public override void Init()
    {
        base.Init();
        sd = AssetsManager.ReadShopData();
        SetLockKnife();
        SetTxt();
        // Relies on SetLockKnife having assigned sd; without that call sd would still be null
        // here.
        if (sd.NoBar2.Count == 0)
        {
            HideBtns(false);
        }
    }


    // 设置已解锁的工具，已经解锁的工具不能解锁与看广告
    public void SetLockKnife()
    {
        sd = AssetsManager.ReadShopData();
        for (int i = 0; i < Tools.Length; i++)
        {
            for (int j = 0; j < sd.Bar2.Count; j++)
            {
                if (sd.Bar2[j] == Tools[i].KnifeID)
                {
                    Tools[i].InitKnifes(true);
                }
            }
        }
    }


    public override void OnUnlockBtnClick()
    {
        sd = AssetsManager.ReadShopData();
        if (AssetsManager.ReadPlayerData().Golds < GameConstant.NumberOfGoldToUnlockTheBar)
        {
            HintLogUtil.Instance.OpenHintBox("金币不足！");
            return;
        }
        // With one entry left the random pick can only be that entry, so the buttons are hidden
        // ahead of the unlock.
        if (sd.NoBar2.Count == 1)
        {
            HideBtns(false);
        }

        int index;
        // The max is exclusive, so every index of NoBar2 can be chosen, e.g. 0 or 1 for two
        // entries.
        index = Random.Range(0, sd.NoBar2.Count);

        for (int i = 0; i < Tools.Length; i++)
        {
            // Only the first tool whose KnifeID matches is unlocked, and the return stops further
            // matches; if none match, nothing is saved and no coins are charged.
            if (sd.NoBar2[index] == Tools[i].KnifeID)
            {
                Tools[i].InitKnifes(true);
                sd.AddBars2(Tools[i].KnifeID);
                AssetsManager.SaveShopData(sd);
                EventCenter.Broadcast(EventDefine.ChangeKnife);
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
        MyAdvertisementManager.Log("lordetec--BarRare--OnAdvBtnClick");
        AdvertisementManager.instance.WatchVideo(() => {
            EventCenter.Broadcast<int>(EventDefine.AddTotalCoin, 300);
        });
    }
}
