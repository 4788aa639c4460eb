/*
 * Reward panel that OpenAwarkPanel shows or hides. Clicking its receive button plays the claim
 * sound, adds 100 coins, hides this panel and the gold panel, and shows the main menu.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 奖励面板：奖励进度集满三格后打开，领取 100 金币后回到主菜单
/// </summary>
public class AwarkPanel : BaseUI
{
    private Button ReceiveBtn;

    public override void Init()
    {
        base.Init();
        ReceiveBtn = transform.Find("ReceiveBtn").GetComponent<Button>();
        ReceiveBtn.onClick.AddListener(() =>
        {
            MonoSingleton<AudioSvc>.Instance.PlayUIAudio(AssetsManager.GetAssets().PsClaim);
            // The coins go through the AddTotalCoin event, which GoldPanel handles by saving the
            // new balance.
            EventCenter.Broadcast(EventDefine.AddTotalCoin, 100);
            Hide(false);
            EventCenter.Broadcast(EventDefine.OpenGoldPanel, false);
            EventCenter.Broadcast(EventDefine.OpenMenuPanel, true);
        });
    }

    public override void EventRegister()
    {
        EventCenter.AddListener<bool>(EventDefine.OpenAwarkPanel, ShowAwarkPanel);
    }

    private void OnDestroy()
    {
        EventCenter.RemoveListener<bool>(EventDefine.OpenAwarkPanel, ShowAwarkPanel);
    }

    private void ShowAwarkPanel(bool isTrue)
    {
        Hide(isTrue);
    }
}
