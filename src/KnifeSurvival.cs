/*
 * Shop panel for the second knife group, working like KnifeOrdunary but on Knifes2 and NoKnifes2.
 * Init enables the owned tools and hides the buttons when none are locked. The unlock button
 * checks saved gold, picks a random locked ID, unlocks and saves it, and broadcasts the knife
 * change and the coin deduction. The advert button grants 300 coins after the rewarded video
 * closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class KnifeSurvival : ShopGoods
{

    /// <summary>
    /// Defaults to Survival here, whereas the field in KnifeOrdunary has no initializer.
    /// </summary>
    public KnifeType KnifeType = KnifeType.Survival;
    public GameTool[] Tools;
    private ShopData sd;


    public override void Init()
    {

        base.Init();
        // Assigns sd, which the NoKnifes2 check below depends on.
        SetLockKnife();
        SetTxt("1000金币解锁", "观看广告\n可得300金币");

        if (sd.NoKnifes2.Count == 0)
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
            for (int i = 0; i < sd.Knifes2.Count; i++)
            {
                if (sd.Knifes2[i] == Tools[j].KnifeID)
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
            if (sd.NoKnifes2.Count == 1)
            {
                HideBtns();
            }
            // The max is exclusive, so every locked ID can be picked, from index 0 to Count - 1.
            int index = UnityEngine.Random.Range(0, sd.NoKnifes2.Count);

            for (int j = 0; j < Tools.Length; j++)
            {
                if (sd.NoKnifes2[index] == Tools[j].KnifeID)
                {
                    Tools[j].InitKnifes(true);
                    sd.AddKnifes2(Tools[j].KnifeID);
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
