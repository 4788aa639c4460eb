/*
 * Runs the game end to end under xUnit. Most tests call Play.Boot, drive the game with Player
 * frames and presses, Play clicks and EventCenter broadcasts, then check shown panels, coins and
 * the saved player, shop and task data. Parallel runs are turned off for the assembly because the
 * tests share static state such as GameRoot.Instance, EventCenter and Debug.errors, so each test
 * relies on its own boot. A few tests call static helpers (ads, the ocean mesh, shop data) without
 * booting.
 */
using System.IO;
using System.Linq;
using Lean.Pool;
using MoreMountains.NiceVibrations;
using UnityEngine;
using UnityEngine.AndroidSide;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test a job, through the game as the start joins it.</summary>
public class JobTests
{
    /// <summary>
    /// Every panel that must be hidden right after boot; only MenuPanel is open then.
    /// </summary>
    static readonly string[] Panels = { "GoldPanel", "ShopPanel", "TaskPanel", "SuccPanel", "UnLockPanel", "TeachingPanel", "StandGamingPanel", "ShowLosePanel", "ChestPanel", "GoldRushPanel", "AwarkPanel", "StartPanel" };
    /// <summary>
    /// Reaching any one of these panels ends a level, so PlayUntil stops at the first one shown.
    /// </summary>
    static readonly string[] LevelEnds = { "SuccPanel", "ChestPanel", "GoldRushPanel" };

    [Fact]
    public void Start_WakesTheServices_HidesThePanels_OpensTheMenu_AndLaysOutFoods()
    {
        Play.Boot();
        // The AdvertisementManager on GameRoot must have made itself the static instance during
        // boot.
        Assert.Same(GameObject.Find("GameRoot").GetComponent<AdvertisementManager>(), AdvertisementManager.instance);
        Assert.True(Play.Shown("MenuPanel"));
        Assert.All(Panels, p => Assert.False(Play.Shown(p), p));
        // The start lays out thirteen children under Ground.
        Assert.Equal(13, GameObject.Find("Ground").transform.childCount);
        Assert.Empty(Debug.errors);
    }

    [Fact]
    public void Play_CutsSlicesForEightPointsEach_UntilThePillowWins()
    {
        Play.Boot();
        var generator = Object.FindObjectOfType<Generator>();
        Play.PlayUntil(() => LevelEnds.Any(Play.Shown));
        Assert.True(generator.cutSliceCount >= generator.levelSliceCount);
        // Each cut slice scores 8, so 20 slices must leave curScore at 160.
        Assert.Equal(8 * generator.cutSliceCount, GameRoot.Instance.curScore);
        // At the level end the main camera has moved onto OverCameraObj.
        Assert.Equal(GameObject.Find("OverCameraObj").transform.position, Camera.main.transform.position);
        Assert.True(Play.Shown("GoldPanel"));
        Assert.Empty(Debug.errors);
    }

    [Fact]
    public void Lose_AMetalBoardStopsTheGame_AndRetryReloadsTheMenu()
    {
        Play.Boot();
        var generator = Object.FindObjectOfType<Generator>();
        // Copying slot 1 over slot 0 means boards drawn from slot 0 are the metal board this test
        // expects to lose on.
        generator.boardsPfb[0] = generator.boardsPfb[1];
        // The cap of 1000 presses lets a missing loss fail the next assert instead of hanging the
        // run.
        for (int i = 0; i < 1000 && !Play.Shown("ShowLosePanel"); i++) Player.Press(1);
        Assert.True(Play.Shown("ShowLosePanel"));
        Vector3 stopped = GameObject.Find("Ground").transform.position;
        // Five more frames must leave Ground where it stopped, which proves the game halted.
        Player.Frames(5);
        Assert.Equal(stopped, GameObject.Find("Ground").transform.position);

        Play.Click("RetryBtn");
        // Two frames, because LoadSceneAsync only builds the scene on a later frame.
        Player.Frames(2);
        Assert.False(Play.Shown("ShowLosePanel"));
        Assert.True(Play.Shown("MenuPanel"));
        // A different Generator proves that the scene was rebuilt, not just reset.
        Assert.NotSame(generator, Object.FindObjectOfType<Generator>());

        // Retried at once: the lost level's last splashes die with its scene and stay out of the pool.
        Cut cut = Object.FindObjectOfType<Cut>();
        // Local function, so each call reads the private sliceCutted field of the new Cut as it
        // stands at that moment.
        int Slices() => (int)typeof(Cut).GetField("sliceCutted", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(cut);
        Player.Press(1);
        Play.PlayUntil(() => Slices() >= 3);
        // The score counts only this level's slices: at 3 slices it is 24, so nothing from the
        // lost level carried over.
        Assert.Equal(8 * Slices(), GameRoot.Instance.curScore);
        // Errors are tolerated only if every one is a MissingReferenceException; any other kind
        // still fails the test.
        Assert.All(Debug.errors, e => Assert.StartsWith("UnityEngine.MissingReferenceException", e));
    }

    [Fact]
    public void Success_ScoresRaisesTheLevel_PaysTen_ResetsToTheMenu_AndUnlocksAFood()
    {
        Play.Boot();
        // Level 2 is saved before the win, so the success panel must raise it to 3.
        Play.Save(p => p.GameLevel = 2);
        Player.Press(1);
        Assert.False(Play.Shown("MenuPanel"));
        // A score of 120 with no earlier best also becomes the highest score shown.
        GameRoot.Instance.curScore = 120;
        EventCenter.Broadcast(EventDefine.OpenSuccPanel, true);
        Assert.Equal("120", Play.Text("Score/CurScore"));
        Assert.Equal("最高分：120", Play.Text("Score/HighestScore"));
        Assert.Equal(3, AssetsManager.ReadPlayerData().GameLevel);
        Assert.True(Play.Shown("Prize1/Acquire"));
        Assert.False(Play.Shown("Prize2/Acquire"));

        Play.Click("SuccPanel/ReceiveBtn");
        // Boot gives 2000 coins, and the receive button adds 10, giving 2010.
        Assert.Equal(2010, Play.Coins);
        // Fifteen active coin clones under SuccPanel are the coins flying out from the payment.
        Assert.Equal(15, GameObject.Find("SuccPanel").transform.Cast<Transform>().Count(t => t.name == "Coin(Clone)" && t.gameObject.activeSelf));
        // Two seconds let the coins finish and the panel return to the menu.
        Play.Seconds(2f);
        Assert.False(Play.Shown("SuccPanel"));
        Assert.True(Play.Shown("MenuPanel"));
        Assert.True(Play.Shown("UnLockPanel"));
        // Food 203 is the first-run ToUnlockFood, so it is the one unlocked and added to Food1.
        Assert.Equal("food203", Play.Get<Image>("UnLockPanel/Award/UnLockImg").sprite.name);
        Assert.Contains(203, AssetsManager.ReadShopData().Food1);
        Assert.Empty(Debug.errors);
    }

    [Fact]
    public void PrizeTrackAward_TheThirdPrizeOpensTheAward_WhichPaysAndGoesToTheMenu()
    {
        Play.Boot();
        Player.Press(1);
        EventCenter.Broadcast(EventDefine.OpenSuccPanel, true);
        Assert.True(Play.Shown("Prize3/Acquire"));
        Play.Click("SuccPanel/ReceiveBtn");
        // Waiting 2.6 seconds, longer than the 2 seconds of the plain success case, shows the
        // award panel in place of the menu.
        Play.Seconds(2.6f);
        Assert.True(Play.Shown("AwarkPanel"));
        Assert.False(Play.Shown("MenuPanel"));

        Play.Click("AwarkPanel/ReceiveBtn");
        // 2110 is the 2010 from the success button plus 100 from the award.
        Assert.Equal(2110, Play.Coins);
        Assert.False(Play.Shown("AwarkPanel"));
        Assert.False(Play.Shown("GoldPanel"));
        Assert.True(Play.Shown("MenuPanel"));
    }

    [Fact]
    public void Chest_ABoxOpensAfterOneAndAHalfSeconds_WithItsAward_ThenSuccess()
    {
        Play.Boot();
        EventCenter.Broadcast(EventDefine.OpenChestPanel);
        // One frame for the chest panel to set up before a box is clicked.
        Player.Frames(1);
        Play.Click("Box2");
        Assert.Equal("PsChestOpen", AudioSvc.Instance.uiAudio.clip.name);
        Assert.False(Play.Shown("Box2/AwarkCoin") || Play.Shown("Box2/AwarkTool"));
        // The award appears only after 1.5 seconds.
        Play.Seconds(1.5f);
        // The box gives one of two awards: coins (2000 plus 100) or a second knife next to the
        // default knife 1.
        Assert.True(Play.Shown("Box2/AwarkCoin") ? Play.Coins == 2100 : AssetsManager.ReadShopData().Knifes1.Count == 2);
        // curBox counts opened boxes, and this was the first.
        Assert.Equal(1, GameRoot.Instance.curBox);
        Assert.NotNull(Player.Find("Box2/BoxEffect(Clone)"));

        Play.Click("ContinueBtn");
        Assert.False(Play.Shown("ChestPanel"));
        Assert.True(Play.Shown("SuccPanel"));
    }

    [Fact]
    public void GoldRush_EveryFifthLevelCarriesGoldOnly_SpraysCoins_AndPaysTheScore()
    {
        string dir = Play.Boot();
        // Level 5 is a fifth level, and ResetGame with two frames rebuilds the play scene from
        // that save.
        Play.Save(p => p.GameLevel = 5);
        EventCenter.Broadcast(EventDefine.ResetGame);
        Player.Frames(2);
        var generator = Object.FindObjectOfType<Generator>();
        // A gold level offers only the food290 prefab to cut.
        Assert.Equal(new[] { "food290" }, generator.cutThingsPfb.Select(p => p.name));
        Play.PlayUntil(() => LevelEnds.Any(Play.Shown));
        Assert.True(Play.Shown("GoldRushPanel"));
        Assert.NotNull(GameObject.Find("GoldCoin(Clone)"));
        int score = GameRoot.Instance.curScore;
        Assert.Equal(score.ToString(), Play.Text("GoldRushPanel/CoinTxt"));

        Play.Click("GoldRushPanel/ReceiveBtn");
        // The button pays exactly the score shown in CoinTxt.
        Assert.Equal(2000 + score, Play.Coins);
        Assert.True(Play.Shown("SuccPanel"));
    }

    [Fact]
    public void Shop_OpensWithCoins_TabsSwitchTheView_AndLocksRefreshOnOpen()
    {
        Play.Boot();
        Play.Click("ShopBtn");
        Player.Frames(1);
        Assert.True(Play.Shown("ShopPanel") && Play.Shown("GoldPanel"));
        // 2000 is the coin count after a first-run boot.
        Assert.Equal("2000", Play.Text("GoldTxt"));
        // Knife 4 starts locked.
        Assert.True(Play.Shown("Tool4/isUnLock"));

        Play.Click("Togs/Bar");
        Assert.Equal("炉栅", Play.Text("ShopPanel/Current"));
        Assert.True(Play.Shown("BarScrollView") && !Play.Shown("KnifeScrollView"));

        Play.Click("ShopPanel/ReturnBtn");
        // Adding knife 4 to the saved shop data while the shop is closed shows that reopening
        // reads the saves again.
        Play.Shop(s => s.AddKnifes1(4));
        Play.Click("ShopBtn");
        Play.Click("Togs/Knife");
        Assert.False(Play.Shown("Tool4/isUnLock"));
        Assert.True(Play.Shown("Tool4/Goods"));
    }

    [Fact]
    public void UnlockWithCoins_ARandomLockedKnifeForAThousand_ThenTooFewCoins()
    {
        Play.Boot();
        Play.Click("ShopBtn");
        Player.Frames(1);
        Play.Click("KnifeOrdunary/UnlockBtn");
        // Knife 1 is owned from the start, so the only other id is the one just bought.
        int unlocked = AssetsManager.ReadShopData().Knifes1.Single(id => id != 1);
        // Each unlock costs 1000 here: 2000 drops to 1000, and the next one to 0.
        Assert.Equal(1000, Play.Coins);
        Assert.True(Play.Get<Toggle>("Tool" + unlocked).interactable);

        Play.Click("KnifeSurvival/UnlockBtn");
        Assert.Single(AssetsManager.ReadShopData().Knifes2);
        Assert.Equal(0, Play.Coins);
        // With 0 coins the epic unlock changes nothing.
        Play.Click("KnifeEpic/UnlockBtn");
        Assert.Empty(AssetsManager.ReadShopData().Knifes3);
        // Unlocking all but one of the still-locked survival knives leaves exactly one to buy.
        Play.Shop(s => { foreach (int id in s.NoKnifes2.Skip(1).ToList()) s.AddKnifes2(id); });
        Play.Click("KnifeSurvival/UnlockBtn");
        Assert.Single(AssetsManager.ReadShopData().NoKnifes2);
        // With 0 coins the last knife stays locked, so both buttons stay visible and a hint
        // explains why.
        Assert.True(Play.Shown("KnifeSurvival/UnlockBtn") && Play.Shown("KnifeSurvival/AdvBtn"));
        Assert.Equal("金币不足！", Play.Text("Hint(Clone)/HintTxt"));
        // The hint is gone after 1.6 seconds.
        Play.Seconds(1.6f);
        Assert.False(Play.Shown("Hint(Clone)"));
    }

    [Fact]
    public void PaidKnife_BillingAnswersUnpaid_OnlyACompletedPurchaseUnlocks()
    {
        Play.Boot();
        Play.Click("ShopBtn");
        Player.Frames(1);
        Play.Click("KnideWeird/UnlockBtn");
        // Frames let the billing request go out; with no completed purchase nothing is unlocked
        // and no coins are spent.
        Player.Frames(5);
        Assert.Equal("unlock_knife", BillingManager.requests.Last());
        Assert.Empty(AssetsManager.ReadShopData().Knifes4);
        Assert.Equal(2000, Play.Coins);

        // Only the completion callback for the same product id unlocks a knife and enables its
        // toggle.
        PurchaseHelper.CompletePurchase("unlock_knife");
        int knife = Assert.Single(AssetsManager.ReadShopData().Knifes4);
        Assert.True(Play.Get<Toggle>("Tool" + knife).interactable);
    }

    [Fact]
    public void AdReward_TheAdButtonPaysThreeHundredWhenTheVideoCompletes()
    {
        Play.Boot();
        Play.Click("ShopBtn");
        Play.Click("Togs/Food");
        Player.Frames(1);
        Play.Click("FoodPizza/AdvBtn");
        // Coins are unchanged at the click and paid one frame later, once the video completes.
        Assert.Equal(2000, Play.Coins);
        Player.Frames(1);
        Assert.Equal(2300, Play.Coins);
    }

    [Fact]
    public void ChooseAGrater_SavesIt_AndThePlaySceneLoadsItsModel()
    {
        Play.Boot();
        // Grater 100 must be owned before its toggle can be chosen.
        Play.Shop(s => s.AddBars1(100));
        Play.Click("ShopBtn");
        Play.Click("Togs/Bar");
        Player.Frames(1);
        Play.Click("Tool100");
        Player.Frames(1);
        Assert.Equal("knife100", AssetsManager.ReadPlayerData().Knife);
        Assert.True(Play.Shown("Tool100/isChoose"));
        Transform knife = Object.FindObjectOfType<Cut>().transform;
        // The knife object holds exactly one model, the chosen clone.
        Assert.Equal("knife100(Clone)", Assert.Single(knife.Cast<Transform>()).name);
        Player.Press(1);
        // A press starts play, and the animator then carries knifeType 1 for this grater.
        Assert.Equal(1, knife.GetComponent<Animator>().GetInteger("knifeType"));
    }

    [Fact]
    public void FoodUnlockProgress_ZeroOfOneBelowLevelThree_ThenCountsInTens()
    {
        Play.Boot();
        Play.Click("ShopBtn");
        Play.Click("Togs/Food");
        Player.Frames(2);
        // Below level three the progress reads 0 of 1.
        Assert.Equal("0/1", Play.Text("Tool203/ToUnlockGoods/UnLockProgress/ProgressTxt"));

        Play.Click("ShopPanel/ReturnBtn");
        // Saved while the shop is closed, so reopening reads level 16.
        Play.Save(p => p.GameLevel = 16);
        Play.Click("ShopBtn");
        Assert.Equal("4/10", Play.Text("Tool203/ToUnlockGoods/UnLockProgress/ProgressTxt"));
        // The fill matches the text, 4 of 10 giving 0.4, compared to three decimal places.
        Assert.Equal(0.4f, Play.Get<Image>("Tool203/ToUnlockGoods/UnLockProgress/CurProgress").fillAmount, 3);
    }

    [Fact]
    public void Tasks_AFullTaskIsClaimed_AFreshOneTakesItsSlot_AndSevenTrophiesPay()
    {
        string dir = Play.Boot();
        // A fresh boot creates three distinct tasks.
        Assert.Equal(3, AssetsManager.GetTaskDatas().Select(t => t.TaskID).Distinct().Count());
        // Task holds 5 before any claim in this test.
        Play.Save(p => { p.GameLevel = 2; p.Task = 5; });
        // Task 6 stands at 99 of 100, so one game over is enough to fill it.
        AssetsManager.SaveTaskDatas(new[] { new TaskData(0, 3, 0, 50, "通关3次"), new TaskData(6, 100, 99, 50, "切100片食物"), new TaskData(3, 1, 0, 50, "达成1次5倍连击") }.ToList());
        // Booting again on the directory the first boot returned makes the game start from these
        // saves.
        Play.Boot(dir);
        // Half a second lets the task panel open on its own.
        Play.Seconds(0.5f);
        Assert.True(Play.Shown("TaskPanel"));
        // Looks a slot up by TaskID at call time, because a claimed slot takes a new task.
        TaskTool Slot(int id) => GameObject.Find("TaskCon").GetComponentsInChildren<TaskTool>().Single(t => t.TaskID == id);
        TaskTool slices = Slot(6);

        // This game over must leave exactly one claim button, the one listed by Player.Show.
        EventCenter.Broadcast(EventDefine.GameOverData, 1, 1);
        Assert.Contains("[BG/TaskCon/Task(Clone)/Awarkbtn]", Player.Show());
        Play.Click("TaskPanel/BG/TaskCon/Task(Clone)/Awarkbtn");
        Assert.Equal(2050, Play.Coins);
        // After the claim, the slot shows a fresh task with empty progress and the saved task's
        // details.
        Assert.Equal(0f, slices.transform.Find("TaskProgress/CurProgress").GetComponent<Image>().fillAmount);
        var saved = AssetsManager.GetTaskDatas();
        Assert.Equal(3, saved.Select(t => t.TaskID).Distinct().Count());
        Assert.Equal(saved.Single(t => t.TaskID == slices.TaskID).TaskDetails, slices.transform.Find("TaskDetails").GetComponent<Text>().text);
        // The claim raises Task from 5 to 6, which lights Trophy6.
        Assert.True(Play.Shown("Trophy6/isAcc"));

        // The second claim makes seven, and the award button then pays 100 and resets Task to 0:
        // 2050 plus 50 plus 100.
        Assert.True(Player.Click(Slot(3).transform.Find("Awarkbtn").gameObject));
        Play.Click("BG/Award/Awarkbtn");
        Assert.Equal(2050 + 50 + 100, Play.Coins);
        Assert.Equal(0, AssetsManager.ReadPlayerData().Task);
    }

    [Fact]
    public void TeachingPanel_OpensAndClosesWithItsButton_AndWithADrag()
    {
        Play.Boot();
        Play.Click("TeachBtn");
        Assert.True(Play.Shown("TeachingPanel"));
        Play.Click("TeachingPanel/ReturnBtn");
        Assert.False(Play.Shown("TeachingPanel"));
        Play.Click("TeachBtn");
        // Clearing the clip makes the next assert prove that the drag itself played PsCheck.
        AudioSvc.Instance.uiAudio.clip = null;
        Assert.True(Player.Drag("TeachingPanel"));
        Assert.False(Play.Shown("TeachingPanel"));
        Assert.Equal("PsCheck", AudioSvc.Instance.uiAudio.clip.name);
    }

    [Fact]
    public void StandGamingPanel_ShowsAndHidesOnItsEvent()
    {
        Play.Boot();
        // The bool argument decides between show and hide.
        EventCenter.Broadcast(EventDefine.OpenStandGamingPanel, true);
        Assert.True(Play.Shown("StandGamingPanel"));
        EventCenter.Broadcast(EventDefine.OpenStandGamingPanel, false);
        Assert.False(Play.Shown("StandGamingPanel"));
    }

    [Fact]
    public void ShopData_FirstRunDefaults_AndRoundTrip()
    {
        // No boot here; the first read must create the shop file with its defaults.
        string dir = Play.FreshSaves();

        ShopData first = AssetsManager.ReadShopData();
        Assert.True(File.Exists(Path.Combine(dir, "StreamingFile", "ShopData.json.txt")));
        Assert.Equal(new[] { 1 }, first.Knifes1);
        Assert.Equal(new[] { 200, 201, 202 }, first.Food1);
        Assert.Equal(203, first.ToUnlockFood);

        first.AddKnifes1(2);
        AssetsManager.SaveShopData(first);
        ShopData again = AssetsManager.ReadShopData();
        Assert.Contains(2, again.Knifes1);
        // Adding a knife moves it out of NoKnifes1, and the saved file keeps both lists that way.
        Assert.DoesNotContain(2, again.NoKnifes1);
    }

    [Fact]
    public void SDKManager_StoresTheNameId_AndWatchAdsPaysThreeHundredWithFlyingCoins()
    {
        Play.Boot();
        GameObject root = GameObject.Find("GameRoot");
        // SendMessage calls GetNameID by name, the way a native callback would.
        root.SendMessage("GetNameID", "player-7");
        Assert.Equal("player-7", SDKManager.NameID);

        SDKManager.Instance.WatchAds();
        Player.Frames(1);
        Assert.Equal(2300, Play.Coins);
        Transform coin = root.transform.Cast<Transform>().First(t => t.name == "Coin(Clone)");
        Play.Seconds(1.6f);
        // Within 1.6 seconds the coin reaches CoinMoveToNode and is deactivated.
        Assert.Equal(SDKManager.Instance.CoinMoveToNode.position, coin.position);
        Assert.False(coin.gameObject.activeSelf);
    }

    [Fact]
    public void Ads_ShownByAChanceInTenths_AndEachKindReachesTheBridge()
    {
        AdBridge.shown.Clear();
        // The chance is counted in tenths: 0 never shows an ad and 10 always does.
        MyAdvertisementManager.OnShowInnerAds(0);
        MyAdvertisementManager.OnShowNativeAds(0);
        MyAdvertisementManager.OnShowScreenVideoAds(0);
        Assert.Empty(AdBridge.shown);
        MyAdvertisementManager.OnShowInnerAds(10);
        MyAdvertisementManager.OnShowNativeAds(10);
        MyAdvertisementManager.OnShowScreenVideoAds(10);
        MyAdvertisementManager.OnShowBannerAds(true);
        MyAdvertisementManager.OnShowLoopBannerAds(false);
        MyAdvertisementManager.OnShowVideoAds();
        MyAdvertisementManager.OnShowConfirmVideoAds();
        // The bridge logs each kind once, in call order; a banner with true is logged as banner
        // top.
        Assert.Equal(new[] { "interstitial", "native", "full-screen video", "banner top", "loop banner", "video", "confirm video" }, AdBridge.shown);
        AdBridge.mediaFlag = 1;
        Assert.Equal(1, MyAdvertisementManager.OnGetMediaFlag());
    }

    [Fact]
    public void Vibration_OnlyWhenShakeIsOn()
    {
        Play.Boot();
        GameObject knife = Object.FindObjectOfType<Cut>().gameObject;
        int before = MMVibrationManager.vibrations;
        knife.SendMessage("Vibrate");
        // With default settings Shake is off, so Vibrate does nothing.
        Assert.Equal(before, MMVibrationManager.vibrations);
        AssetsManager.SaveSetData(new SetData { Shake = 1, Sound = 1 });
        knife.SendMessage("Vibrate");
        Assert.Equal(before + 1, MMVibrationManager.vibrations);
    }

    [Fact]
    public void Audio_PlaysOnItsChannel_AndStopAudioSetsBothVolumes()
    {
        Play.Boot();
        var clips = AssetsManager.GetAssets();
        AudioSvc.Instance.PlayUIAudio(clips.PsClick);
        AudioSvc.Instance.PlayGameAudio(clips.PsDeath);
        Assert.Same(clips.PsClick, AudioSvc.Instance.uiAudio.clip);
        Assert.Same(clips.PsDeath, AudioSvc.Instance.gameAudio.clip);
        Assert.True(AudioSvc.Instance.uiAudio.isPlaying && AudioSvc.Instance.gameAudio.isPlaying);
        // StopAudio sets both channels to the given volume and keeps them playing.
        AudioSvc.Instance.StopAudio(0.25f);
        Assert.Equal(0.25f, AudioSvc.Instance.uiAudio.volume);
        Assert.Equal(0.25f, AudioSvc.Instance.gameAudio.volume);
    }

    [Fact]
    public void Pool_HandsBackPushedObjectsByName_AndCleanForgetsThem()
    {
        Play.Boot();
        var pool = LHBaseMgr<LHPoolManager>.GetInstance();
        const string name = "Prefabs/GreenBloodSplatWide";
        GameObject first = pool.GetObject(name);
        Assert.Equal(name, first.name);
        pool.PushObject(name, first);
        Assert.False(first.activeSelf);
        Assert.Same(first, pool.GetObject(name));
        Assert.True(first.activeSelf);
        // The pool is empty again, so a new object comes back.
        Assert.NotSame(first, pool.GetObject(name));

        pool.PushObject(name, first);
        // Clean drops the pushed object, so it is never handed out again.
        pool.Clean();
        Assert.NotSame(first, pool.GetObject(name));
    }

    [Fact]
    public void Ocean_IsTheUnweldedThirtyByThirtyPlane_FacingUp()
    {
        Mesh ocean = Torletia.OceanCreator.createOcean();
        // 30 by 30 cells with 2 triangles each and 3 vertices per triangle gives 5400, so no
        // vertex is shared.
        Assert.Equal(5400, ocean.vertices.Length);
        Assert.Equal(Enumerable.Range(0, 5400), ocean.triangles);
        Assert.All(ocean.normals, n => Assert.Equal(Vector3.up, n));
        Assert.Equal(new Vector3(30, 0, 30), ocean.bounds.size);
    }

    [Fact]
    public void CursorFollower_PutsItsObjectUnderTheMouse()
    {
        Play.Boot();
        var follower = new GameObject("Follower").AddComponent<Test>();
        // The expected viewport point (0.25, 0.75) implies a 1080 by 1920 screen.
        Input.mousePosition = new Vector3(270, 1440, 0);
        Player.Frames(1);
        Assert.Equal(Camera.main.ViewportToWorldPoint(new Vector3(0.25f, 0.75f, 0)), follower.transform.position);
        // A pointer off the screen is clamped to the edge, here viewport (1, 0).
        Input.mousePosition = new Vector3(5000, -10, 0);
        Player.Frames(1);
        Assert.Equal(Camera.main.ViewportToWorldPoint(new Vector3(1, 0, 0)), follower.transform.position);
    }

    [Fact]
    public void HintBox_ShowsTheMessage_ThenGoesAway()
    {
        Play.Boot();
        HintLogUtil.Instance.OpenHintBox("金币不足！");
        Assert.Equal("金币不足！", Play.Text("Hint(Clone)/HintTxt"));
        // The hint box closes by itself within 1.5 seconds.
        Play.Seconds(1.5f);
        Assert.False(Play.Shown("Hint(Clone)"));
    }
}
