/*
 * Coin counter panel. OpenGoldPanel shows or hides it and refreshes the text from GameRoot's
 * player data, and AddTotalCoin adds to the saved balance and updates the text. Other panels
 * change coins only by broadcasting AddTotalCoin, so the change is counted only if this panel has
 * registered its listener.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 金币面板：显示玩家金币，并处理增加（或扣除）货币事件
/// </summary>
public class GoldPanel : BaseUI
{
    private Text GoldTxt;

    public override void Init()
    {
        base.Init();
        GoldTxt = transform.Find("GoldTxt").GetComponent<Text>();
    }

    public override void EventRegister()
    {
        EventCenter.AddListener<bool>(EventDefine.OpenGoldPanel, ShowGoldPanel);
        EventCenter.AddListener<int>(EventDefine.AddTotalCoin, AddTotalCoin);
    }

    private void OnDestroy()
    {
        EventCenter.RemoveListener<bool>(EventDefine.OpenGoldPanel, ShowGoldPanel);
        EventCenter.RemoveListener<int>(EventDefine.AddTotalCoin, AddTotalCoin);
    }

    private void ShowGoldPanel(bool isTrue)
    {
        Hide(isTrue);
        GoldTxt.text = MonoSingleton<GameRoot>.Instance.GetPlayerData().Golds.ToString();
    }

    /// <summary>
    /// number 为负数时扣除金币；结果立即保存
    /// </summary>
    private void AddTotalCoin(int number)
    {
        PlayerData playerData = MonoSingleton<GameRoot>.Instance.GetPlayerData();
        // Golds changes by exactly number, so AddTotalCoin(-50) on 120 coins saves 70.
        playerData.Golds += number;
        MonoSingleton<GameRoot>.Instance.SavePlayerData(playerData);
        GoldTxt.text = playerData.Golds.ToString();
    }
}
