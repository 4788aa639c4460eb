/*
 * Shop panel for the Food2 group of foods. Init sets the 500-coin button text, shows owned foods
 * as unlocked, shows the progress view on the food matching ToUnlockFood and hides the buttons
 * when NoFood2 is empty. The unlock button spends gold on one random entry of NoFood2 and saves
 * it. The ad button grants 300 coins after a video.
 */
using UnityEngine;
using UnityEngine.UI;

public class FoodFruits : ShopGoods {

    public FoodType foodType;
    public FoodTool[] Tools;
    private ShopData sd;
    public override void Init()
    {
        base.Init();
        SetTxt("500金币解锁", "观看广告\n可得300金币");
        // SetLockFood assigns sd, which the NoFood2 check below reads; SetToLockFood runs second,
        // so its progress view replaces the unlocked view for the pending food.
        SetLockFood();
        SetToLockFood();
        if (sd.NoFood2.Count == 0)
        {
            HideBtns(false);
        }
    }


    // 设置已解锁的工具，已经解锁的工具不能解锁与看广告
    public void SetLockFood()
    {
        sd = AssetsManager.ReadShopData();
        for (int i = 0; i < Tools.Length; i++)
        {
            for (int j = 0; j < sd.Food2.Count; j++)
            {
                if (sd.Food2[j] == Tools[i].FoodID)
                {
                    Tools[i].InitFood();
                }
            }
        }
        if (sd.NoFood2.Count== 0)
        {
            HideBtns(false);
        }
    }

    public void SetToLockFood()
    {
        sd = AssetsManager.ReadShopData();
        for (int i = 0; i < Tools.Length; i++)
        {
            if (Tools[i].FoodID == sd.ToUnlockFood)
            {
                Tools[i].InitToLockFood();
                int gameLevel = GameRoot.Instance.GetPlayerData().GameLevel;
                // Below level 3 the bar is empty and labelled 0/1.
                if (gameLevel < 3)
                {
                    Tools[i].mToUnlockGoods.SetProgress(0, "0/1");
                }
                else
                {
                    // Progress cycles every ten levels starting at level 3: level 5 gives (5-2)%10
                    // = 3, so a value of 0.3 and the label 3/10; level 12 gives 0 and 0/10.
                    float value = (gameLevel-2) % 10 / 10f;
                    Tools[i].mToUnlockGoods.SetProgress(value, (gameLevel-2)%10 + "/10");
                }
            }
        }
    }
    public override void OnUnlockBtnClick()
    {
        sd = AssetsManager.ReadShopData();
        if (AssetsManager.ReadPlayerData().Golds < GameConstant.NumberOfGoldToUnlockTheFood)
        {
            HintLogUtil.Instance.OpenHintBox("金币不足！");
            return;
        }
        // If one locked food is left it must be the pick, so the buttons are hidden before
        // unlocking it.
        if (sd.NoFood2.Count == 1)
        {
            HideBtns(false);
        }

        int index;
        // The max is exclusive, so any index of NoFood2 can come out.
        index = Random.Range(0, sd.NoFood2.Count);

        for (int i = 0; i < Tools.Length; i++)
        {
            if (sd.NoFood2[index] == Tools[i].FoodID)
            {
                Tools[i].InitFood();
                sd.AddFood2(Tools[i].FoodID);
                AssetsManager.SaveShopData(sd);
                // Unlike the knife panels, no ChangeKnife is broadcast; only the food coin cost
                // goes out, and only after a matching food was saved.
                EventCenter.Broadcast<int>(EventDefine.AddTotalCoin, -GameConstant.NumberOfGoldToUnlockTheFood);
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
        MyAdvertisementManager.Log("lordetec--FoodFruits--OnAdvBtnClick");
        AdvertisementManager.instance.WatchVideo(() => {
            EventCenter.Broadcast<int>(EventDefine.AddTotalCoin, 300);
        });
    }

}
