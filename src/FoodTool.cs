/*
 * View for one food slot with three child states: the unlocked picture, the locked overlay and the
 * unlock progress. Init looks up the children, loads the food sprite and resets the slot to
 * locked. InitFood re-runs Init and then switches to unlocked, while InitToLockFood shows only the
 * progress and relies on Awake having already run Init.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Assertions;


/// <summary>
/// 
/// 道具的控件组成部分
/// 
/// </summary>
public class FoodTool : MonoBehaviour {

    public int FoodID=200;
    [HideInInspector]
    public Image UnlockGoods;    //解锁后道具显示的图片    
    [HideInInspector]
    public GameObject isUnLock;  // 道具是否解锁的显示物体
    [HideInInspector]
    public ToUnlockGoods mToUnlockGoods;   //没有解锁的道具的解锁进度

    void Awake()
    {
        Init();
    }

    // 获取组件
    public void Init()
    {
        UnlockGoods = transform.Find("UnlockGoods").GetComponent<Image>();
        isUnLock= transform.Find("isUnLock").gameObject;
        mToUnlockGoods= transform.Find("ToUnlockGoods").GetComponent<ToUnlockGoods>();

        // The sprite path is built from FoodID, e.g. the default 200 loads FoodSpr/food200.
        UnlockGoods.sprite = Resources.Load<Sprite>("FoodSpr/food" + FoodID);
        UnlockGoods.gameObject.SetActive(false);
        isUnLock.SetActive(true);

        mToUnlockGoods.Hide();
        mToUnlockGoods.SetImg(FoodID);
    }

    // 解锁时显示的画面
    public void InitFood()
    {
        // Re-running Init resets all three states and reloads the sprite before the unlocked state
        // is applied.
        Init();
        UnlockGoods.gameObject.SetActive(true);
        isUnLock.SetActive(false);

        mToUnlockGoods.Hide();
    }
    public void InitToLockFood()
    {
        UnlockGoods.gameObject.SetActive(false);
        isUnLock.SetActive(false);
        mToUnlockGoods.Show();
    }

}
