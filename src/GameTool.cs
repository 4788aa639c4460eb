/*
 * Toggle-driven slot for one tool: Awake shows it locked, InitKnifes(true) unlocks it, and turning
 * the toggle on makes it the player's current knife. Child lookups and the toggle listener are set
 * up lazily on the first InitKnifes call, because isChoose stays null until then.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameTool : MonoBehaviour
{
    public int KnifeID; //工具ID
    private GameObject isChoose; // 正在被使用的工具
    private GameObject Goods;  // 已解锁的工具物品显示
    private GameObject isUnLock;  // 未解锁的工具物品的显示以及点击
    private Toggle toggle;

    void Awake()
    {
        InitKnifes(false);
    }

    void Init()
    {
        isChoose = transform.Find("isChoose").gameObject;
        Goods = transform.Find("Goods").gameObject;
        isUnLock = transform.Find("isUnLock").gameObject;
        toggle = GetComponent<Toggle>();
        toggle.onValueChanged.AddListener((isOn) =>
        {
            IsChoose(toggle.isOn);
        });
    }

    // 未解锁时将工具初始化
    public void InitKnifes(bool isHide=true)
    {
        if (isChoose==null)
        {
            Init();
        }
        isChoose.SetActive(false);
        // isHide true means unlocked: the goods are visible, the lock overlay is hidden and the
        // toggle is usable.
        Goods.SetActive(isHide);
        isUnLock.SetActive(!isHide) ;
        toggle.interactable = isHide;
    }

    // 解锁出来的工具是否被选择事件
    public void IsChoose(bool isT)
    {

        if (isT)
        {
            MonoSingleton<AudioSvc>.Instance.PlayUIAudio(AssetsManager.GetAssets().PsClick);
            PlayerData playerData = MonoSingleton<GameRoot>.Instance.GetPlayerData();

            playerData.Knife = "knife" + KnifeID;
            ShopData sd = AssetsManager.ReadShopData();
            sd.RefreshBars();
            sd.RefreshKnifes();
            // Only IDs below 200 that are in Knifes or Bar after the refresh are saved and
            // announced with ChangeKnife; e.g. ID 105 in Bar saves knife105.
            if (KnifeID < 200)
            {
                if (sd.Knifes.Contains(KnifeID) || sd.Bar.Contains(KnifeID))
                {
                    MonoSingleton<GameRoot>.Instance.SavePlayerData(playerData);
                    EventCenter.Broadcast(EventDefine.ChangeKnife);
                }
            }
        }
        // The chosen marker follows the toggle both on and off.
        isChoose.SetActive(isT);
    }

    public void IsUnLock(bool isT)
    {
        toggle.enabled = isT;
        Goods.gameObject.SetActive(isT);
        isUnLock.gameObject.SetActive(!isT);
    }
}
