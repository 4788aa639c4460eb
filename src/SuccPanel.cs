/*
 * Runs the level-success screen. On OpenSuccPanel it writes the current score and passes the flag
 * to Hide. When the flag is true, it also plays the success effect, advances the level, updates
 * the high score, lights reward prizes by level and saves the player data. The Receive button
 * grants 10 coins and starts a coin animation chained through TimeSvc timers. MoveCoin scatters
 * the coins, MoveDes flies them to CoinMoveToNode, and then the screen-change panel opens and the
 * game is reset. isAwark carries the third-prize state from ShowSuccPanel to that reset step.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Lean.Pool;
public class SuccPanel : BaseUI
{
    /// <summary>
    /// Prefab spawned 15 times per claim through LeanPool.
    /// </summary>
    public GameObject Coin;

    /// <summary>
    /// Needs at least three entries, because case 2 of the level switch touches indices 0 to 2.
    /// </summary>
    public Prize[] prizes;

    /// <summary>
    /// Shared by the steps of one claim: InitCoin clears and refills it, and MoveDes reads the same
    /// list after the scatter.
    /// </summary>
    List<GameObject> Coins = new List<GameObject>();

    private Button ReceiveBtn;
    private Text AwardCount;
    private Text CurScore;
    private Text HighestScore;

    private Transform CoinMoveToNode;

    /// <summary>
    /// Set when the third prize of a cycle is lit. The reset step in MoveDes reads and clears it,
    /// and then opens the award panel instead of the menu.
    /// </summary>
    private bool isAwark=false;

    public override void Init()
    {
        base.Init();

        ReceiveBtn = transform.Find("ReceiveBtn").GetComponent<Button>();
        ReceiveBtn.onClick.AddListener(() => { OnReceiveClick(); });
        AwardCount = transform.Find("Award/AwardCount").GetComponent<Text>();
        CurScore = transform.Find("Score/CurScore").GetComponent<Text>();
        HighestScore = transform.Find("Score/HighestScore").GetComponent<Text>();
        CoinMoveToNode = transform.Find("CoinMoveToNode");
        
    }

    public override void EventRegister()
    {
        EventCenter.AddListener<bool>(EventDefine.OpenSuccPanel, ShowSuccPanel);
    }

    private void ShowSuccPanel(bool isTrue)
    {
        MyAdvertisementManager.Log("kiwi--SuccessfulPanel--ShowSuccPanel游戏成功：" + isTrue.ToString());
        // The score text is written even when the flag is false.
        CurScore.text= MonoSingleton<GameRoot>.Instance.curScore.ToString();
        Hide(isTrue);
        if (isTrue)
        {

            MyAdvertisementManager.OnShowInnerAds(5);
            // The effect is spawned under GameRoot and returned to the pool after two seconds.
            GameObject Success = LeanPool.Spawn(Resources.Load<GameObject>("Effect/SuccEffect"), MonoSingleton<GameRoot>.Instance.transform, false);
            MonoSingleton<AudioSvc>.Instance.PlayUIAudio(AssetsManager.GetAssets().PsTokenWink);
            LeanPool.Despawn(Success, 2);
            PlayerData playerData = MonoSingleton<GameRoot>.Instance.GetPlayerData();
            // The level is advanced before FinishLevel is broadcast and before the prize cycle is
            // computed from it.
            playerData.GameLevel++;
            EventCenter.Broadcast(EventDefine.FinishLevel);
            // Prizes cycle every three levels, using the new level. Level 4 gives 4 % 3 = 1 and
            // lights prizes 0 and 1. Level 5 gives 2, lights prizes 0, 1 and 2 and sets isAwark.
            // Level 6 gives 0 and lights only prize 0.
            int n = playerData.GameLevel % 3;
            switch (n)
            {
                case 0:
                    prizes[0].isAcquire = true;
                    prizes[0].CurrentAcquire();
                    break;
                case 1:
                    for (int i = 0; i <= n; i++)
                    {
                        prizes[i].isAcquire = true;
                        prizes[i].CurrentAcquire();
                    }
                    break;
                case 2:
                    for (int i = 0; i <= n; i++)
                    {
                        prizes[i].isAcquire = true;
                        prizes[i].CurrentAcquire();
                    }
                    isAwark = true;
                    break;
                default:
                    Debug.LogError("数据异常！");
                   break;
            }
            // The high score only rises. The player data, with its new level, is saved once at the
            // end.
            if (MonoSingleton<GameRoot>.Instance.curScore>playerData.HighestScorce)
            {
                playerData.HighestScorce = MonoSingleton<GameRoot>.Instance.curScore;
            }
            HighestScore.text= "最高分："+playerData.HighestScorce.ToString();
            MonoSingleton<GameRoot>.Instance.SavePlayerData(playerData);

        }
    }

    private void OnDestroy()
    {
        EventCenter.RemoveListener<bool>(EventDefine.OpenSuccPanel, ShowSuccPanel);
    }
    /// <summary>
    /// Hides the button so one showing grants the 10 coins only once; the reset step in MoveDes
    /// shows it again.
    /// </summary>
    private void OnReceiveClick()
    {
        MonoSingleton<AudioSvc>.Instance.PlayUIAudio(AssetsManager.GetAssets().PsCheck);
        InitCoin();
        ReceiveBtn.gameObject.SetActive(false);
        EventCenter.Broadcast(EventDefine.AddTotalCoin, 10);
    }
    public void InitCoin()
    {
        MonoSingleton<AudioSvc>.Instance.PlayUIAudio(AssetsManager.GetAssets().PsClaim);
        Coins.Clear();
        for (int i = 0; i < 15; i++)
        {
            GameObject coin = LeanPool.Spawn(Coin, transform, false);
            Coins.Add(coin);
        }
        MoveCoin();
    }
    private void MoveCoin()
    {
        foreach (var coin in Coins)
        {
            // Each coin gets a random local target within 200 units on both axes and reaches it in
            // 0.3 s. MoveDes starts 800 ms later through a one-shot TimeSvc task.
            Vector3 des = new Vector3(UnityEngine.Random.Range(-200f, 200f), UnityEngine.Random.Range(-200f, 200f), 0);
            coin.transform.DOLocalMove(des, 0.3f);

        }
        MonoSingleton<TimeSvc>.Instance.AddTimeTask((int tid) =>
        {
            MoveDes();
        },800, PETimeUnit.Millisecond,1);
    }
    private void MoveDes()
    {
        foreach (var coin in Coins)
        {
            // Coins fly to CoinMoveToNode's local position in 0.6 s and go back to the pool when
            // that move ends.
            coin.transform.DOLocalMove(CoinMoveToNode.localPosition, 0.6f);
            LeanPool.Despawn(coin, 0.6f);
        }
        // Both timers count from this call: the scene-change panel opens at 800 ms and the reset
        // runs at 1000 ms.
        MonoSingleton<TimeSvc>.Instance.AddTimeTask((int tid) =>
        {
            EventCenter.Broadcast(EventDefine.OpenSceneChangePanel);
        }, 800, PETimeUnit.Millisecond, 1);
        //释放资源 重置界面
        MonoSingleton<TimeSvc>.Instance.AddTimeTask((int tid) =>
        {
            Hide(false);
            ReceiveBtn.gameObject.SetActive(true);
            EventCenter.Broadcast(EventDefine.ResetGame);
            EventCenter.Broadcast(EventDefine.OpenGoldPanel, false);
            // After a third prize the menu is skipped. 700 ms later the gold and award panels open
            // and every prize is cleared to start the next cycle.
            if (!isAwark)
            {
                EventCenter.Broadcast(EventDefine.OpenMenuPanel, true);
            }else
            {
                isAwark = false;
                MonoSingleton<TimeSvc>.Instance.AddTimeTask((int temp) =>
                {
                    EventCenter.Broadcast(EventDefine.OpenGoldPanel, true);
                    EventCenter.Broadcast(EventDefine.OpenAwarkPanel, true);
                    for (int i = 0; i < prizes.Length; i++)
                    {
                        prizes[i].isAcquire = false;
                        prizes[i].CurrentAcquire();
                    }
                }, 700, PETimeUnit.Millisecond, 1);
            }
            {
                int n = MonoSingleton<GameRoot>.Instance.GetPlayerData().GameLevel;
                // Food unlocks happen on levels 2 and 3 and on every level ending in 2. For
                // example, level 12 gives 12 % 10 = 2 and unlocks, while level 13 does not.
                if (n % 10 == 2||n==2||n==3)
                {
                    ShopData shopData = AssetsManager.ReadShopData();
                    
                    int id = -1;
                    // Only the first locked id of the first non-empty list, checked from NoFood1
                    // to NoFood5, is unlocked. When all five lists are empty, id stays -1 and
                    // nothing is broadcast or saved.
                    if (shopData.NoFood1.Count != 0)
                    {
                        id= shopData.NoFood1[0];
                        shopData.AddFood1(id);
                       
                    }
                    else if (shopData.NoFood2.Count != 0)
                    {
                        id = shopData.NoFood2[0];
                        shopData.AddFood2(id);
                        
                    }
                    else if (shopData.NoFood3.Count != 0)
                    {
                        id = shopData.NoFood3[0];
                        shopData.AddFood3(id);
                       
                    }
                    else if (shopData.NoFood4.Count != 0)
                    {
                        id = shopData.NoFood4[0];
                        shopData.AddFood4(id);
                       
                    }
                    else if (shopData.NoFood5.Count != 0)
                    {
                        id = shopData.NoFood5[0];
                        shopData.AddFood5(id);
                        
                    }
                    if (id != -1)
                    {
                        EventCenter.Broadcast(EventDefine.OpenUnLockPanel, id);
                        AssetsManager.SaveShopData(shopData);
                    }
                    
                }
            }
            
        }, 1000, PETimeUnit.Millisecond, 1);
    }
}
