/*
 * Pop-up that shows a newly unlocked food picture. The OpenUnLockPanel int event plays a click
 * sound, opens the panel and loads the sprite by number. The return button plays the same sound
 * and closes it. The listener is added in EventRegister and removed in OnDestroy.
 */
using UnityEngine;

using UnityEngine.UI;
public class UnLockPanel : BaseUI
{
    private Button ReturnBtn;

    private Image UnLockImg;
    public override void Init()
    {
        base.Init();

        ReturnBtn = transform.Find("ReturnBtn").GetComponent<Button>();

        ReturnBtn.onClick.AddListener(() =>
        {
            OnReturnBtnClick();
        });
        UnLockImg = transform.Find("Award/UnLockImg").GetComponent<Image>();
    }
    void OnReturnBtnClick()
    {
        MonoSingleton<AudioSvc>.Instance.PlayUIAudio(AssetsManager.GetAssets().PsCheck);
        Hide(false);
    }

    public void SetUnLockImg(Sprite sprite)
    {
        UnLockImg.sprite = sprite;
    }
    public override void EventRegister()
    {
        EventCenter.AddListener<int>(EventDefine.OpenUnLockPanel, ShowUnLockPanel);
        
    }
    void ShowUnLockPanel(int sprnum)
    {
        MonoSingleton<AudioSvc>.Instance.PlayUIAudio(AssetsManager.GetAssets().PsCheck);
        Hide(true);
        // Number 205 loads "FoodSpr/food205" from a Resources folder. If no sprite is found there,
        // Resources.Load returns null and the image is cleared.
        Sprite spr = Resources.Load<Sprite>("FoodSpr/food"+ sprnum);
        SetUnLockImg(spr);
    }
    void OnDestroy()
    {
        EventCenter.RemoveListener<int>(EventDefine.OpenUnLockPanel, ShowUnLockPanel);
    }
}
