/*
 * Base behaviour for a shop goods panel. Start calls Init, which finds the child buttons, text and
 * prize box by path and wires the buttons to the virtual click handlers that subclasses override.
 * SetTxt and the handlers rely on Init having run. HideBtns switches the panel between showing its
 * buttons and showing PrizeBoxGet.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopGoods : MonoBehaviour
{
    protected GoodsType goodsType;
    protected Button UnlockBtn;
    protected Text lockTxt;
    protected Button AdvBtn;
    protected Text AdvTxt;
    protected GameObject Prizes;

    private void Start()
    {
        Init();
    }


    public virtual void Init()
    {
        UnlockBtn = transform.Find("UnlockBtn").GetComponent<Button>();
        // Every call to Init adds another listener, so calling it again makes a click fire the
        // handler more than once.
        UnlockBtn.onClick.AddListener(OnUnlockBtnClick);
        lockTxt = transform.Find("UnlockBtn/lockTxt").GetComponent<Text>();
        AdvBtn = transform.Find("AdvBtn").GetComponent<Button>();
        AdvBtn.onClick.AddListener(OnAdvBtnClick);
        AdvTxt = transform.Find("AdvBtn/AdvTxt").GetComponent<Text>();
        Prizes = transform.Find("PrizeBoxGet").gameObject;
    }

    public virtual void OnAdvBtnClick()
    {

    }
    public virtual void OnUnlockBtnClick()
    {

    }


    /// <summary>
    /// With isHide false, the default, it hides both buttons and shows PrizeBoxGet; it looks the
    /// children up again, so it works even before Init has run.
    /// </summary>
    public void HideBtns(bool isHide = false)
    {
        UnlockBtn = transform.Find("UnlockBtn").GetComponent<Button>();
        AdvBtn = transform.Find("AdvBtn").GetComponent<Button>();
        Prizes = transform.Find("PrizeBoxGet").gameObject;
        UnlockBtn.gameObject.SetActive(isHide);
        AdvBtn.gameObject.SetActive(isHide);
        Prizes.SetActive(!isHide);
    }

    /// <summary>
    /// Needs Init to have run first, since lockTxt and AdvTxt are only assigned there.
    /// </summary>
    public virtual void SetTxt(string lockHint= "1000金币解锁", string advHint= "观看广告\n可得300金币")
    {
        lockTxt.text = lockHint;
        AdvTxt.text = advHint;
    }
}
public enum ShopType
{
    None = 0,
    Bar = 1,
    Food = 2,
}
public enum ShopGoodsType
{
    None = 0,
    knifeOrdunary = 1,
    knifeSurvival = 2,
    knifeMime = 3,
    knifeEpic = 4,
    knifeFixed = 5,
    BarWood = 20,
    BarIcecream = 21,//雪糕
    BarGlass=22,//高脚杯
    BarChocolate=23,//巧克力
    BarPug=24,
    BarBobopaw=25,
    SandWatch=10,
    SnowScenes=26,
    FoodMelon=31,//西瓜
    FoodTwoEggs=32,//ji蛋
    FoodStone=33,//石头
    FoodFox=34,//狐狸
    FoodEight=35,//八
    FoodSeven=36,//七

}
