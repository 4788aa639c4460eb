/*
 * Shop panel for one group of tools, backed by the Bar1 and NoBar1 lists of the shop data. Init
 * marks the tools already owned as unlocked and hides the buttons once nothing is left to unlock.
 * The unlock button spends gold on one random entry of NoBar1, saves the shop data and broadcasts
 * the knife change and the coin cost. The ad button grants 300 coins after a video.
 */
using UnityEngine;

public class BarOrdunary : ShopGoods {

    public BarType barType;
    public GameTool[] Tools;

    private ShopData sd;
    public override void Init()
    {
        base.Init();
        sd = AssetsManager.ReadShopData();
        SetLockKnife();
        SetTxt();
        // sd was assigned inside SetLockKnife just above, so this check reads the freshly loaded
        // data.
        if (sd.NoBar1.Count == 0)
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
            for (int j = 0; j < sd.Bar1.Count; j++)
            {
                if (sd.Bar1[j] == Tools[i].KnifeID)
                {
                    Tools[i].InitKnifes(true);
                }
            }
        }
    }

    
    public override void OnUnlockBtnClick()
    {
        sd = AssetsManager.ReadShopData();
        // Gold is only checked here; the actual deduction goes out as a negative AddTotalCoin
        // broadcast once a tool is unlocked.
        if (AssetsManager.ReadPlayerData().Golds < GameConstant.NumberOfGoldToUnlockTheBar)
        {
            HintLogUtil.Instance.OpenHintBox("金币不足！");
            return;
        }
        // When exactly one locked entry remains it is the one picked below, so the buttons are
        // hidden before it is unlocked.
        if (sd.NoBar1.Count==1)
        {
            HideBtns(false);
        }

        int index;
        // Unity's int Random.Range excludes the max, so with three locked IDs index is 0, 1 or 2.
        index = Random.Range(0, sd.NoBar1.Count);

        for (int i = 0; i < Tools.Length; i++)
        {
            if (sd.NoBar1[index] == Tools[i].KnifeID)
            {
                Tools[i].InitKnifes(true);
                sd.AddBars1(Tools[i].KnifeID);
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
        MyAdvertisementManager.Log("lordetec--BarOrdunary--OnAdvBtnClick");
        AdvertisementManager.instance.WatchVideo(() => {
            EventCenter.Broadcast<int>(EventDefine.AddTotalCoin, 300);
        });
    }
}
