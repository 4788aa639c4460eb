/*
 * Gold rush screen: OpenGoldRushPanel shows it with the level's curScore as the coin amount.
 * Receive plays the claim sound, pays the score through AddTotalCoin, hides the panel and opens
 * the success panel.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 淘金热面板：本关分数即金币，领取后进入成功面板
/// </summary>
public class GoldRushPanel : BaseUI
{
    private Text CoinTxt;
    private Button ReceiveBtn;

    public override void Init()
    {
        base.Init();
        CoinTxt = transform.Find("CoinTxt").GetComponent<Text>();
        ReceiveBtn = transform.Find("ReceiveBtn").GetComponent<Button>();
        ReceiveBtn.onClick.AddListener(() =>
        {
            MonoSingleton<AudioSvc>.Instance.PlayUIAudio(AssetsManager.GetAssets().PsClaim);
            // curScore is read again at click time, so the amount paid equals the amount shown
            // only if the score is unchanged in between.
            EventCenter.Broadcast(EventDefine.AddTotalCoin, MonoSingleton<GameRoot>.Instance.curScore);
            Hide(false);
            EventCenter.Broadcast(EventDefine.OpenSuccPanel, true);
        });
    }

    public override void EventRegister()
    {
        EventCenter.AddListener(EventDefine.OpenGoldRushPanel, ShowGoldRushPanel);
    }

    private void OnDestroy()
    {
        EventCenter.RemoveListener(EventDefine.OpenGoldRushPanel, ShowGoldRushPanel);
    }

    private void ShowGoldRushPanel()
    {
        Hide(true);
        CoinTxt.text = MonoSingleton<GameRoot>.Instance.curScore.ToString();
    }
}
