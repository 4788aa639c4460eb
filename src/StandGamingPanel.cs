/*
 * Holds the in-game level label and progress slider, found by path in Init, and passes the
 * OpenStandGamingPanel flag to Hide, removing that listener in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class StandGamingPanel : BaseUI
{
    private Text LevelTxt;
    private Slider GameProgress;

    public override void Init()
    {
        base.Init();
        LevelTxt = transform.Find("LevelTxt").GetComponent<Text>();
        GameProgress = transform.Find("GameProgress").GetComponent<Slider>();
    }

    public override void EventRegister()
    {
        EventCenter.AddListener<bool>(EventDefine.OpenStandGamingPanel, ShowStandGamingPanel);
    }

    private void ShowStandGamingPanel(bool isTrue)
    {
        Hide(isTrue);
    }

    private void OnDestroy()
    {
        EventCenter.RemoveListener<bool>(EventDefine.OpenStandGamingPanel, ShowStandGamingPanel);

    }
}
