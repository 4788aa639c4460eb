/*
 * Drives the shop screen: four header toggles each switch their own scroll view of items, and an
 * OpenShopPanel broadcast with true refreshes the lock state of every knife, bar and food group
 * set in the inspector. Init must run first. It caches the AssetsManager instance and the Current
 * heading that the toggle handlers read, then calls InitTogs to find the toggles and attach their
 * listeners. The Return button broadcasts OpenGoldPanel with false and deactivates the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopPanel : BaseUI
{
    [SerializeField]
    private Transform ContentTF;
    [SerializeField]
    private Transform IndexTF;
    /// <summary>
    /// Item groups assigned in the inspector. UpdateItem calls into each of them, so none may be
    /// left unassigned when the panel is opened with true.
    /// </summary>
    public KnifeOrdunary knifeOrdunary;
    public KnifeSurvival knifeSurvival;
    public KnifeEpic knifeEpic;
    public BarOrdunary barOrdunary;
    public BarRare barRare;
    public BarEpic barEpic;
    public FoodVegetables foodVegetables;
    public FoodFruits foodFruits;
    public FoodPizza foodPizza;
    public FoodSweet foodSweet;
    private Button ReturnBtn;

    private AssetsManager assetsManager;

    private Toggle Knife;
    private Image KnifeImg;

    private Toggle Bar;
    private Image BarImg;

    private Toggle Food;
    private Image FoodImg;

    private Toggle Theme;
    private Image ThemeImg;

    private ScrollRect KnifeScrollView;
    private ScrollRect BarScrollView;
    private ScrollRect FoodScrollView;
    private ScrollRect ThemeScrollView;

    private Text Current;
    /// <summary>
    /// Refreshes every item group in a fixed order. The three knife groups and the three bar groups
    /// share SetLockKnife. Each food group gets SetLockFood followed by SetToLockFood.
    /// </summary>
    private void UpdateItem()
    {
        knifeOrdunary.SetLockKnife();
        knifeSurvival.SetLockKnife();
        knifeEpic.SetLockKnife();

        barOrdunary.SetLockKnife();
        barRare.SetLockKnife();
        barEpic.SetLockKnife();

        foodVegetables.SetLockFood();
        foodVegetables.SetToLockFood();
        foodFruits.SetLockFood();
        foodFruits.SetToLockFood();
        foodPizza.SetLockFood();
        foodPizza.SetToLockFood();
        foodSweet.SetLockFood();
        foodSweet.SetToLockFood();
    }
    /// <summary>
    ///初始化头部切换
    /// </summary>
    private void InitTogs()
    {
        // Each toggle and its image are found by path under this panel, so renaming a child under
        // Togs makes the lookup throw a null reference. The listener ignores its argument and
        // reads Knife.isOn instead, which holds the same value when the event fires.
        Knife = transform.Find("Togs/Knife").GetComponent<Toggle>();
        KnifeImg = transform.Find("Togs/Knife/KnifeImg").GetComponent<Image>();
        Knife.onValueChanged.AddListener((bool isOn) =>
        {
            OnKnifeTogsClick(Knife.isOn);
        });

        Bar = transform.Find("Togs/Bar").GetComponent<Toggle>();
        BarImg = transform.Find("Togs/Bar/BarImg").GetComponent<Image>();
        Bar.onValueChanged.AddListener((bool isOn) =>
        {
            OnBarTogsClick(Bar.isOn);
        });

        Food = transform.Find("Togs/Food").GetComponent<Toggle>();
        FoodImg = transform.Find("Togs/Food/FoodImg").GetComponent<Image>();
        Food.onValueChanged.AddListener((bool isOn) =>
        {
            OnFoodTogsClick(Food.isOn);
        });

        Theme = transform.Find("Togs/Theme").GetComponent<Toggle>();
        ThemeImg = transform.Find("Togs/Theme/ThemeImg").GetComponent<Image>();
        Theme.onValueChanged.AddListener((bool isOn) =>
        {
            OnThemeTogsClick(Theme.isOn);
        });

        // Only the knife scroll view is left active here, so the knife list is what shows before
        // any toggle changes.
        KnifeScrollView = transform.Find("KnifeScrollView").GetComponent<ScrollRect>();
        BarScrollView = transform.Find("BarScrollView").GetComponent<ScrollRect>();
        FoodScrollView = transform.Find("FoodScrollView").GetComponent<ScrollRect>();
        ThemeScrollView = transform.Find("ThemeScrollView").GetComponent<ScrollRect>();

        BarScrollView.gameObject.SetActive(false);
        FoodScrollView.gameObject.SetActive(false);
        ThemeScrollView.gameObject.SetActive(false);
    }

    /// <summary>
    /// 主题选择按钮
    /// </summary>
    /// <param name="isOn"></param>
    private void OnThemeTogsClick(bool isOn)
    {
        // Each toggle handler follows one pattern: the click sound plays, the toggle sprite
        // becomes ClickChangeBG[0] when on or ClickChangeBG[1] when off, and the matching scroll
        // view follows isOn. Only the on branch writes the Current heading, so turning a toggle
        // off leaves the last heading in place.
        MonoSingleton<AudioSvc>.Instance.PlayUIAudio(AssetsManager.GetAssets().PsClick);
        if (isOn)
        {
            Theme.gameObject.GetComponent<Image>().sprite = assetsManager.ClickChangeBG[0];
            Current.text = "主题";
            ThemeScrollView.gameObject.SetActive(true);
        }
        else
        {
            Theme.gameObject.GetComponent<Image>().sprite = assetsManager.ClickChangeBG[1];
            ThemeScrollView.gameObject.SetActive(false);
        }


    }
    /// <summary>
    /// 食物按钮
    /// </summary>
    /// <param name="isOn"></param>
    private void OnFoodTogsClick(bool isOn)
    {
        MonoSingleton<AudioSvc>.Instance.PlayUIAudio(AssetsManager.GetAssets().PsClick);
        if (isOn)
        {
            Food.gameObject.GetComponent<Image>().sprite = assetsManager.ClickChangeBG[0];

            Current.text = "食物";
            FoodScrollView.gameObject.SetActive(true);
        }
        else
        {
            Food.gameObject.GetComponent<Image>().sprite = assetsManager.ClickChangeBG[1];
            FoodScrollView.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 烧烤按钮
    /// </summary>
    /// <param name="isOn"></param>
    private void OnBarTogsClick(bool isOn)
    {
        MonoSingleton<AudioSvc>.Instance.PlayUIAudio(AssetsManager.GetAssets().PsClick);
        if (isOn)
        {
            Bar.gameObject.GetComponent<Image>().sprite = assetsManager.ClickChangeBG[0];
            Current.text = "炉栅";
            BarScrollView.gameObject.SetActive(true);
        }
        else
        {
            Bar.gameObject.GetComponent<Image>().sprite = assetsManager.ClickChangeBG[1];
            BarScrollView.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 刀按钮
    /// </summary>
    /// <param name="isOn"></param>
    private void OnKnifeTogsClick(bool isOn)
    {
        MonoSingleton<AudioSvc>.Instance.PlayUIAudio(AssetsManager.GetAssets().PsClick);
        if (isOn)
        {
            Knife.gameObject.GetComponent<Image>().sprite = assetsManager.ClickChangeBG[0];
            Current.text = "刀";
            KnifeScrollView.gameObject.SetActive(true);
        }
        else
        {
            Knife.gameObject.GetComponent<Image>().sprite = assetsManager.ClickChangeBG[1];
            KnifeScrollView.gameObject.SetActive(false);
        }
    }
    public override void Init()
    {
        base.Init();
        // Cached before InitTogs so the toggle handlers can read ClickChangeBG, which needs at
        // least two entries.
        assetsManager = AssetsManager.GetAssets();
        ReturnBtn = transform.Find("ReturnBtn").GetComponent<Button>();
        ReturnBtn.onClick.AddListener(() =>
        {

            // The gold panel is closed before this panel deactivates itself, and the click sound
            // plays last.
            EventCenter.Broadcast(EventDefine.OpenGoldPanel, false);
            gameObject.SetActive(false);
            MonoSingleton<AudioSvc>.Instance.PlayUIAudio(AssetsManager.GetAssets().PsClick);
        });

        // Current must be assigned before any toggle fires, since every on branch writes to it.
        Current = transform.Find("Current").GetComponent<Text>();

        InitTogs();
    }

    private void HideBtns(bool ishide)
    {
    }

    /// <summary>
    /// Both listeners added here are removed in OnDestroy, so EventCenter keeps no delegate that
    /// points at a destroyed panel.
    /// </summary>
    public override void EventRegister()
    {
        EventCenter.AddListener<bool>(EventDefine.OpenShopPanel, ShowShopPanel);
        EventCenter.AddListener<bool>(EventDefine.HideShopBtn, HideBtns);
    }
    private void OnDestroy()
    {
        EventCenter.RemoveListener<bool>(EventDefine.OpenShopPanel, ShowShopPanel);
        EventCenter.RemoveListener<bool>(EventDefine.HideShopBtn, HideBtns);
    }
    /// <summary>
    /// Passes the event flag straight to Hide and refreshes the item locks only when the flag is
    /// true, so a false flag never touches the item groups.
    /// </summary>
    private void ShowShopPanel(bool isTrue)
    {
        Hide(isTrue);

        if (isTrue)
        {
            //更新物品
            UpdateItem();
        }
    }
}
