/*
 * Lose screen that OpenShowLosePanel shows or hides. Retry plays a click, hides the panel,
 * broadcasts ResetGame and then reopens the main menu.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 失败面板：重试时重置游戏并回到主菜单
/// </summary>
public class ShowLosePanel : BaseUI
{
    private Button RetryBtn;

    public override void Init()
    {
        base.Init();
        RetryBtn = transform.Find("RetryBtn").GetComponent<Button>();
        RetryBtn.onClick.AddListener(() =>
        {
            MonoSingleton<AudioSvc>.Instance.PlayUIAudio(AssetsManager.GetAssets().PsClick);
            Hide(false);
            // ResetGame is broadcast before the menu opens, so its listeners have run by the time
            // the menu is shown.
            EventCenter.Broadcast(EventDefine.ResetGame);
            EventCenter.Broadcast(EventDefine.OpenMenuPanel, true);
        });
    }

    public override void EventRegister()
    {
        EventCenter.AddListener<bool>(EventDefine.OpenShowLosePanel, ShowShowLosePanel);
    }

    private void OnDestroy()
    {
        EventCenter.RemoveListener<bool>(EventDefine.OpenShowLosePanel, ShowShowLosePanel);
    }

    private void ShowShowLosePanel(bool isTrue)
    {
        Hide(isTrue);
    }
}
