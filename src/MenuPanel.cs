/*
 * Main menu whose three buttons only broadcast events: Shop opens the shop and gold panels, Task
 * opens the task panel, and Teach opens the teaching panel. OpenMenuPanel shows or hides the menu,
 * and GameStart hides it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 主菜单：商店、任务、教学三个入口，开始游戏时隐藏
/// </summary>
public class MenuPanel : BaseUI
{
    private Button ShopBtn;
    private Button TaskBtn;
    private Button TeachBtn;

    public override void Init()
    {
        base.Init();
        ShopBtn = transform.Find("ShopBtn").GetComponent<Button>();
        ShopBtn.onClick.AddListener(() =>
        {
            MonoSingleton<AudioSvc>.Instance.PlayUIAudio(AssetsManager.GetAssets().PsClick);
            EventCenter.Broadcast(EventDefine.OpenShopPanel, true);
            // Opening the gold panel also refreshes its coin text from the player data.
            EventCenter.Broadcast(EventDefine.OpenGoldPanel, true);
        });
        TaskBtn = transform.Find("TaskBtn").GetComponent<Button>();
        TaskBtn.onClick.AddListener(() =>
        {
            EventCenter.Broadcast(EventDefine.OpenTaskPanel, true);
        });
        TeachBtn = transform.Find("TeachBtn").GetComponent<Button>();
        TeachBtn.onClick.AddListener(() =>
        {
            MonoSingleton<AudioSvc>.Instance.PlayUIAudio(AssetsManager.GetAssets().PsClick);
            EventCenter.Broadcast(EventDefine.OpenTeachingPanel, true);
        });
    }

    public override void EventRegister()
    {
        EventCenter.AddListener<bool>(EventDefine.OpenMenuPanel, ShowMenuPanel);
        // GameStart takes no argument, so it uses the parameterless overload; a listener with
        // another signature on the same event makes EventCenter's Combine throw.
        EventCenter.AddListener(EventDefine.GameStart, OnGameStart);
    }

    private void OnDestroy()
    {
        EventCenter.RemoveListener<bool>(EventDefine.OpenMenuPanel, ShowMenuPanel);
        EventCenter.RemoveListener(EventDefine.GameStart, OnGameStart);
    }

    private void ShowMenuPanel(bool isTrue)
    {
        Hide(isTrue);
    }

    private void OnGameStart()
    {
        Hide(false);
    }
}
