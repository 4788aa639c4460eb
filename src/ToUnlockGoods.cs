/*
 * Shows one goods image with an unlock progress bar and caption, and can hide or show its own
 * GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 猜你想要的物品解锁脚本
/// </summary>
public class ToUnlockGoods : MonoBehaviour
{
    private Image GoodsSpr;

    //Slider进度条
    private Image Curprogress;

    //Slider进度条信息
    private Text ProgressTxt;

    private void Awake()
    {
        Init();
    }

    private void Init()
    {
        GoodsSpr = transform.Find("GoodsSpr").GetComponent<Image>();

        Curprogress = transform.Find("UnLockProgress/CurProgress").GetComponent<Image>();
        ProgressTxt = transform.Find("UnLockProgress/ProgressTxt").GetComponent<Text>();
    }
    /// <summary>
    /// 解锁图片
    /// </summary>
    public void SetImg(int number)
    {
        // Init runs again in each setter so the child references exist even if Awake hasn't run
        // yet, as on an object that was never active.
        Init();
         // The sprite is loaded from Resources by number; for example, 203 loads
         // "FoodSpr/food203".
         GoodsSpr.sprite = Resources.Load<Sprite>("FoodSpr/food"+number);

    }
    public void SetProgress(float curprogress, string txt)
    {
        Init();
        //解锁进度
        Curprogress.fillAmount = curprogress;
        //解锁进度描述
        ProgressTxt.text = txt;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
    public void Show()
    {
        gameObject.SetActive(true);
    }
}
