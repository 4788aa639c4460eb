/*
 * Chest screen driven by events: OpenChestPanel shows it, OpenBox plays the opening sound, and
 * ShowAwark gives the reward for the box at the given index. Continue clears every box's coin and
 * tool display, then hides the panel and opens the success panel.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 宝箱面板：点击宝箱开箱，得到金币或一把刀；继续后进入成功面板
/// </summary>
public class ChestPanel : BaseUI
{
    public BoxTool[] boxes;
    private Button ContinueBtn;

    public override void Init()
    {
        base.Init();
        ContinueBtn = transform.Find("ContinueBtn").GetComponent<Button>();
        ContinueBtn.onClick.AddListener(() =>
        {
            // Clearing here makes the boxes start blank the next time the panel opens.
            for (int i = 0; i < boxes.Length; i++)
            {
                boxes[i].ShowAwarkCoin(false, 0);
                boxes[i].ShowAwarkTool(false, 0);
            }
            Hide(false);
            EventCenter.Broadcast(EventDefine.OpenSuccPanel, true);
        });
    }

    public override void EventRegister()
    {
        EventCenter.AddListener(EventDefine.OpenChestPanel, ShowChestPanel);
        EventCenter.AddListener<int>(EventDefine.OpenBox, OpenBox);
        EventCenter.AddListener<int>(EventDefine.ShowAwark, ShowAwark);
    }

    private void OnDestroy()
    {
        EventCenter.RemoveListener(EventDefine.OpenChestPanel, ShowChestPanel);
        EventCenter.RemoveListener<int>(EventDefine.OpenBox, OpenBox);
        EventCenter.RemoveListener<int>(EventDefine.ShowAwark, ShowAwark);
    }

    private void ShowChestPanel()
    {
        Hide(true);
    }

    private void OpenBox(int id)
    {
        MonoSingleton<AudioSvc>.Instance.PlayUIAudio(AssetsManager.GetAssets().PsChestOpen);
    }

    /// <summary>
    /// 十次里有三次（还有未解锁的普通刀时）奖励第一把未解锁的普通刀，否则奖励 100 金币
    /// </summary>
    private void ShowAwark(int id)
    {
        // curBox counts every reward given, whether coins or a knife.
        MonoSingleton<GameRoot>.Instance.curBox++;
        ShopData shopData = AssetsManager.ReadShopData();
        // Random.Range(0, 10) on ints returns 0 to 9, so 0, 1 and 2 win a knife, three in ten;
        // when NoKnifes1 is empty the coin branch always runs.
        if (Random.Range(0, 10) < 3 && shopData.NoKnifes1.Count != 0)
        {
            int knifeID = shopData.NoKnifes1[0];
            shopData.AddKnifes1(knifeID);
            AssetsManager.SaveShopData(shopData);
            boxes[id].ShowAwarkTool(true, knifeID);
        }
        else
        {
            boxes[id].ShowAwarkCoin(true, 100);
            EventCenter.Broadcast(EventDefine.AddTotalCoin, 100);
        }
    }
}
