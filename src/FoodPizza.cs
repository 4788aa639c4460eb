/*
 * Shop panel for the Food3 group of foods, driven by the Food3 and NoFood3 shop lists. Init sets
 * the 500-coin text, marks owned foods unlocked, shows unlock progress on the ToUnlockFood item
 * and hides the buttons when nothing is left to unlock. Unlocking costs the food gold price and
 * picks a random locked food. Watching an ad grants 300 coins.
 */
using UnityEngine;
using UnityEngine.UI;

public class FoodPizza : ShopGoods
{

    public FoodType foodType;
    public FoodTool[] Tools;
    private ShopData sd;
    public override void Init()
    {
        base.Init();
        SetTxt("500金币解锁", "观看广告\n可得300金币");
        // The order matters: SetLockFood loads sd for the check below, and SetToLockFood
        // afterwards overrides the view of the pending food.
        SetLockFood();
        SetToLockFood();
        if (sd.NoFood3.Count == 0)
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
            for (int j = 0; j < sd.Food3.Count; j++)
            {
                if (sd.Food3[j] == Tools[i].FoodID)
                {
                    Tools[i].InitFood();
                }
            }
        }
        if (sd.NoFood3.Count == 0)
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
                // Players below level 3 see an empty 0/1 bar.
                if (gameLevel < 3)
                {
                    Tools[i].mToUnlockGoods.SetProgress(0, "0/1");
                }
                else
                {
                    // Example: level 9 gives (9-2)%10 = 7, so the value is 0.7 and the label 7/10;
                    // level 22 wraps to 0 and 0/10.
                    float value = (gameLevel - 2) % 10 / 10f;
                    Tools[i].mToUnlockGoods.SetProgress(value, (gameLevel - 2) % 10 + "/10");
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
        // The last remaining locked food is necessarily the pick, so the buttons are hidden first.
        if (sd.NoFood3.Count == 1)
        {
            HideBtns(false);
        }

        int index;
        // Exclusive upper bound, so with two locked foods index is 0 or 1.
        index = Random.Range(0, sd.NoFood3.Count);

        for (int i = 0; i < Tools.Length; i++)
        {
            if (sd.NoFood3[index] == Tools[i].FoodID)
            {
                Tools[i].InitFood();
                sd.AddFood3(Tools[i].FoodID);
                AssetsManager.SaveShopData(sd);
                // The cost is broadcast only after the food was unlocked and saved; if no tool
                // matches, nothing is charged.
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
        MyAdvertisementManager.Log("lordetec--FoodPizza--OnAdvBtnClick");
        AdvertisementManager.instance.WatchVideo(() => {
            EventCenter.Broadcast<int>(EventDefine.AddTotalCoin, 300);
        });
    }
}
