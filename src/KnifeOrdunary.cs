/*
 * Shop panel for the first knife group. Init reads the saved shop data, enables each GameTool
 * whose KnifeID is owned in group 1, and hides the buttons once nothing there is locked. The
 * unlock button checks saved gold against the unlock cost, picks a random locked group-1 ID,
 * unlocks the matching tool, saves, and broadcasts the knife change and the coin deduction. The
 * advert button grants 300 coins through an event once the rewarded video closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class KnifeOrdunary : ShopGoods
{

    public KnifeType KnifeType;
    public GameTool[] Tools;
    private ShopData sd;
    public override void Init()
    {

        base.Init();
        // SetLockKnife has to run before the NoKnifes1 check below, because it is what assigns sd.
        SetLockKnife();
        SetTxt("1000金币解锁", "观看广告\n可得300金币");


        if (sd.NoKnifes1.Count == 0)
        {
            HideBtns();
        }
    }

    /// <summary>
    /// 解锁已解锁饭碗
    /// </summary>
    public void SetLockKnife()
    {
        sd = AssetsManager.ReadShopData();
        for (int j = 0; j < Tools.Length; j++)
        {
            for (int i = 0; i < sd.Knifes1.Count; i++)
            {
                if (sd.Knifes1[i] == Tools[j].KnifeID)
                {
                    Tools[j].InitKnifes(true);
                }
            }
        }
    }

    public override void OnUnlockBtnClick()
    {
        sd = AssetsManager.ReadShopData();

        if (AssetsManager.ReadPlayerData().Golds < GameConstant.NumberOfGoldToUnlockTheKnife)
        {
            //金币不足提示框
            MonoSingleton<HintLogUtil>.Instance.OpenHintBox("金币不足！");
        }
        else
        {
            if (sd.NoKnifes1.Count == 1)
            {
                HideBtns();
            }
            // The int overload of Range excludes its max, so with eight locked IDs the index falls
            // between 0 and 7.
            int index = UnityEngine.Random.Range(0, sd.NoKnifes1.Count);

            for (int j = 0; j < Tools.Length; j++)
            {
                // If no tool carries the chosen ID, nothing is unlocked, saved or charged.
                if (sd.NoKnifes1[index] == Tools[j].KnifeID)
                {
                    Tools[j].InitKnifes(true);
                    sd.AddKnifes1(Tools[j].KnifeID);
                    AssetsManager.SaveShopData(sd);
                    EventCenter.Broadcast(EventDefine.ChangeKnife);
                    EventCenter.Broadcast(EventDefine.AddTotalCoin, -GameConstant.NumberOfGoldToUnlockTheKnife);
                    return;
                }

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
        System.Action closeEnd = () =>
        {
            EventCenter.Broadcast(EventDefine.AddTotalCoin, 300);
        };
        //显示激励视频
        AdvertisementManager.instance.WatchVideo(closeEnd);


    }
}
