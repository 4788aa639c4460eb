/*
 * Paid shop panel for the Knifes4 group, labelled 荣耀 when a GoodsType child exists. Init marks
 * owned tools and registers PurchasCallBack with StartAddPurchase; the unlock button requests the
 * unlock_knife product with the same callback. The callback unlocks one random entry of NoKnifes4,
 * saves and broadcasts ChangeKnife, with no gold involved. The ad button grants 300 coins.
 */
using UnityEngine;
using UnityEngine.UI;

public class KnideWeird : ShopGoods {

    public KnifeType KnifeType = KnifeType.Weird;
    public GameTool[] Tools;
    private ShopData sd;
    public override void Init()
    {
        base.Init();
        SetLockKnife();
        SetTxt("6元解锁", "观看广告\n可得300金币");
        Debug.Log("lordetec--KnideWeird--Init荣耀界面");
        // The same callback is handed to StartAddPurchase here as to PurchaseProducts below, so
        // both routes unlock through PurchasCallBack.
        AdvertisementManager.instance.StartAddPurchase(() => {
            PurchasCallBack();
        });
        // sd was read inside SetLockKnife above.
        if (sd.NoKnifes4.Count == 0)
        {
            HideBtns(false);
        }
        if (transform.Find("GoodsType"))
        {
            transform.Find("GoodsType").GetComponent<Text>().text = "荣耀";
        }
        
    }


    // 设置已解锁的工具，已经解锁的工具不能解锁与看广告
    public void SetLockKnife()
    {
        sd = AssetsManager.ReadShopData();
        for (int i = 0; i < Tools.Length; i++)
        {
            for (int j = 0; j < sd.Knifes4.Count; j++)
            {
                if (sd.Knifes4[j] == Tools[i].KnifeID)
                {
                    Tools[i].InitKnifes(true);
                }
            }
        }
    }

    /// <summary>
    /// 解锁工具按钮，点击后弹出付费，付费成功后解锁
    /// </summary>
    public override void OnUnlockBtnClick()
    {
        Debug.Log("lordetec--KnideWeird--OnUnlockBtnClick解锁工具");
        AdvertisementManager.instance.PurchaseProducts("unlock_knife", () => {
            PurchasCallBack();
        });
    }


    public override void SetTxt(string lockHint = "1000金币解锁", string advHint = "观看广告\n可得300金币")
    {
        base.SetTxt(lockHint, advHint);
    }


    public override void OnAdvBtnClick()
    {
        MyAdvertisementManager.Log("lordetec--KnideWeird--OnAdvBtnClick");
        AdvertisementManager.instance.WatchVideo(() => {
            EventCenter.Broadcast<int>(EventDefine.AddTotalCoin, 300);
        });
    }

    /// <summary>
    /// 6元解锁工具的回调函数
    /// </summary>
    private void PurchasCallBack()
    {
        // Re-reads the shop data because the callback can run long after Init.
        sd = AssetsManager.ReadShopData();
        // If only one locked tool remains it is the pick, so the buttons are hidden first.
        if (sd.NoKnifes4.Count == 1)
        {
            HideBtns(false);
        }

        int index;
        // The max is exclusive: with four locked IDs the index is 0 to 3.
        index = Random.Range(0, sd.NoKnifes4.Count);

        for (int i = 0; i < Tools.Length; i++)
        {
            if (sd.NoKnifes4[index] == Tools[i].KnifeID)
            {
                Tools[i].InitKnifes(true);
                sd.AddKnifes4(Tools[i].KnifeID);
                AssetsManager.SaveShopData(sd);
                EventCenter.Broadcast(EventDefine.ChangeKnife);
                return;
            }
        }
    }

    /// <summary>
    /// Debug helper that logs each child name with its parent's name, recursing depth first through
    /// the whole hierarchy.
    /// </summary>
    private void OnShowChild(Transform parent) {
        for (int i = 0; i < parent.childCount; i++) {
            Debug.Log("父对象的名字是" + parent.name + "子对象的名字是" + parent.GetChild(i).name);
            OnShowChild(parent.GetChild(i));
        }
    }
    /// <summary>
    /// Debug helper that logs every active Text under parent, including one on parent itself, with
    /// its parent name and its content.
    /// </summary>
    private void OnShowText(Transform parent) {
        Text[] childTexts = parent.transform.GetComponentsInChildren<Text>();
        for (int i = 0; i < childTexts.Length; i++) {
            Debug.Log("字体父对象的名字是：" + childTexts[i].transform.parent.name + "字体的名字是：" + childTexts[i].transform.name + "字体是" + childTexts[i].text);
        }
    }
}
