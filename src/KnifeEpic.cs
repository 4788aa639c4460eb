/*
 * Shop panel for the Knifes3 group of tools. Init shows the tools in Knifes3 as unlocked and hides
 * the buttons when NoKnifes3 is empty. The unlock button checks the knife gold price, unlocks one
 * random locked tool, saves and broadcasts ChangeKnife and the negative cost. The ad button grants
 * 300 coins after a video.
 */
using UnityEngine;
using UnityEngine.UI;

public class KnifeEpic : ShopGoods {

    public KnifeType KnifeType;
    public GameTool[] Tools;
    private ShopData sd;
    public override void Init()
    {
        base.Init();
        SetLockKnife();
        SetTxt();
        // sd is assigned by SetLockKnife, which must run before this check.
        if (sd.NoKnifes3.Count == 0)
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
            for (int j = 0; j < sd.Knifes3.Count; j++)
            {
                if (sd.Knifes3[j] == Tools[i].KnifeID)
                {
                    Tools[i].InitKnifes(true);
                }
            }
        }
    }

    public override void OnUnlockBtnClick()
    {
        sd = AssetsManager.ReadShopData();
        if (AssetsManager.ReadPlayerData().Golds < GameConstant.NumberOfGoldToUnlockTheKnife)
        {
            HintLogUtil.Instance.OpenHintBox("金币不足！");
            return;
        }
        // The last locked entry is certain to be picked, so the buttons are hidden before
        // unlocking it.
        if (sd.NoKnifes3.Count == 1)
        {
            HideBtns(false);
        }

        int index;
        // Unity's int Random.Range excludes the max, so with five locked IDs index runs 0 to 4.
        index = Random.Range(0, sd.NoKnifes3.Count);

        for (int i = 0; i < Tools.Length; i++)
        {
            // Unlocks only the first matching tool and returns; when nothing matches, nothing is
            // saved or charged.
            if (sd.NoKnifes3[index] == Tools[i].KnifeID)
            {
                Tools[i].InitKnifes(true);
                sd.AddKnifes3(Tools[i].KnifeID);
                AssetsManager.SaveShopData(sd);
                EventCenter.Broadcast(EventDefine.ChangeKnife);
                EventCenter.Broadcast<int>(EventDefine.AddTotalCoin, -GameConstant.NumberOfGoldToUnlockTheKnife);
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
        MyAdvertisementManager.Log("lordetec--KnifeEpic--OnAdvBtnClick");
        AdvertisementManager.instance.WatchVideo(() => {
            EventCenter.Broadcast<int>(EventDefine.AddTotalCoin, 300);
        });
    }

}
