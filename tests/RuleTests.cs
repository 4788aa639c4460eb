/*
 * xUnit facts that check game rules from outside the code under test: shop ownership lists, shop
 * prices, the success panel's prizes and food unlocks, task progress and replacement, combo
 * limits, slicing effects, level contents, timed tasks, event listeners, saves and chest rewards.
 * Most facts call Play.Boot, change saved state through Play.Save or Play.Shop, then broadcast an
 * EventCenter event or click a named object. They let time pass with Play.Seconds or Player.Frames
 * and read the outcome back through AssetsManager or the scene. ShopData members are reached by
 * reflection from a list name plus a group number, so that naming pattern is a rule these tests
 * depend on.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests
{
    [Fact]
    public void ShopData_EachGroupMovesAnIdFromLocked_ToOwned_AndTheTotalsFollow()
    {
        var shop = new ShopData();
        // Each tuple names a list and its range of group numbers: Knifes has groups 1 to 5, Bar 1
        // to 3 and Food 1 to 4.
        var groups = new[] { ("Knifes", 1, 5, 3), ("Bar", 1, 3, 101), ("Food", 1, 4, 205) };
        foreach (var (list, first, last, offset) in groups)
            for (int g = first; g <= last; g++)
            {
                // The first locked id of group g is read from a property such as NoKnifes3; an
                // empty locked list would make First throw.
                int id = ((List<int>)typeof(ShopData).GetProperty("No" + list + g).GetValue(shop)).First();
                // Add method names differ from the list name for two lists, so Bar group 2 calls
                // AddBars2 and Knifes group 4 calls AddKnifes4.
                string add = list == "Knifes" ? "AddKnifes" : list == "Bar" ? "AddBars" : "AddFood";
                typeof(ShopData).GetMethod(add + g).Invoke(shop, new object[] { id });
                Assert.Contains(id, (List<int>)typeof(ShopData).GetProperty(list + g).GetValue(shop));
                Assert.DoesNotContain(id, (List<int>)typeof(ShopData).GetProperty("No" + list + g).GetValue(shop));
            }
        // Each group gave up one id, so the owned lists grow by five, three and four entries, and
        // each locked count is a total minus the owned count, for example 45 - 6 = 39 knives.
        Assert.Equal(new[] { 1, 2, 10, 19, 28, 37 }, shop.Knifes);
        Assert.Equal(45 - 6, shop.NoKnifes.Count);
        Assert.Equal(new[] { 100, 109, 118 }, shop.Bar);
        Assert.Equal(27 - 3, shop.NoBar.Count);
        Assert.Equal(new[] { 200, 201, 202, 203, 209, 218, 227 }, shop.Food);
        Assert.Equal(204, shop.ToUnlockFood);

        OwnAllFoods(shop);
        Assert.Empty(shop.NoFood);
        Assert.Equal(232, shop.ToUnlockFood);

        // RefreshScenes(0) is expected to rebuild Scenes from the group lists, so an id added to
        // group 2 appears next to 300.
        shop.AddScenes2(301);
        shop.RefreshScenes(0);
        Assert.Equal(new[] { 300, 301 }, shop.Scenes);
    }

    [Fact]
    public void Shop_EachPageChargesItsPrice_OnlyForAMatchingTool_RefusesWithoutCoins_AndTheLastItemHidesTheButtons()
    {
        Play.Boot();
        Play.Click("ShopBtn");
        Play.Click("Togs/Food");
        Player.Frames(1);
        Play.Click("FoodFruits/UnlockBtn");
        // Balances trace each purchase from the default 2000 coins: the Food item costs 500 and
        // leaves 1500, then the epic bar item leaves 500.
        Assert.Equal(1500, Play.Coins);
        Assert.Single(AssetsManager.ReadShopData().Food2);

        Play.Click("Togs/Bar");
        Player.Frames(1);
        Play.Click("BarEpic/UnlockBtn");
        Assert.Equal(500, Play.Coins);
        Assert.Single(AssetsManager.ReadShopData().Bar3);
        // With only 500 coins the rare bar button must change nothing: the balance stays 500 and
        // Bar2 stays empty.
        Play.Click("BarRare/UnlockBtn");
        Assert.Equal(500, Play.Coins);
        Assert.Empty(AssetsManager.ReadShopData().Bar2);

        Play.Save(p => p.Golds = 5000);
        // Coins are raised to 5000 but the page's Tools array is emptied, so there is no matching
        // tool and neither coins nor Bar1 change.
        Play.Get<BarOrdunary>("BarOrdunary").Tools = new GameTool[0];
        Play.Click("BarOrdunary/UnlockBtn");
        Assert.Equal(5000, Play.Coins);
        Assert.Empty(AssetsManager.ReadShopData().Bar1);

        // Every locked group-2 food but the first is owned beforehand, so this click buys the last
        // one: 5000 - 500 = 4500, the locked list empties and both buttons hide while PrizeBoxGet
        // shows.
        Play.Shop(s => { foreach (int id in s.NoFood2.Skip(1).ToList()) s.AddFood2(id); });
        Play.Click("Togs/Food");
        Play.Click("FoodFruits/UnlockBtn");
        Assert.Equal(4500, Play.Coins);
        Assert.Empty(AssetsManager.ReadShopData().NoFood2);
        Assert.False(Play.Shown("FoodFruits/UnlockBtn") || Play.Shown("FoodFruits/AdvBtn"));
        Assert.True(Play.Shown("FoodFruits/PrizeBoxGet"));
    }

    [Fact]
    public void Success_ThePrizeTrackFollowsTheLevel_AndTheHighestScoreIsKept()
    {
        Play.Boot();
        // Tuples are (saved level, score, prize expected as acquired); only level 4 lights Prize3,
        // so Prize3/UnAcquire still shows for the first two.
        var expected = new[] { (2, 50, "Prize1"), (3, 30, "Prize2"), (4, 40, "Prize3") };
        foreach (var (level, score, lit) in expected)
        {
            Play.Save(p => p.GameLevel = level);
            GameRoot.Instance.curScore = score;
            EventCenter.Broadcast(EventDefine.OpenSuccPanel, true);
            Assert.True(Play.Shown(lit + "/Acquire"));
            Assert.Equal(lit != "Prize3", Play.Shown("Prize3/UnAcquire"));
        }
        // The best of the three scores, 50, must stay saved and shown even though later rounds
        // scored 30 and 40.
        Assert.Equal(50, AssetsManager.ReadPlayerData().HighestScorce);
        Assert.Equal("最高分：50", Play.Text("Score/HighestScore"));
    }

    [Fact]
    public void Success_AFoodUnlocksOnlyAtLevelsTwoThreeAndTwoModTen_AndNotWhenAllAreOwned()
    {
        Play.Boot();
        // Values are the levels reached, so the save is set one lower before the panel opens; the
        // trailing 0 reruns level 12 after every food is owned.
        foreach (int raised in new[] { 2, 3, 4, 6, 12, 13, 22, 0 })
        {
            if (raised == 0) Play.Shop(OwnAllFoods); // then level 12 with every food owned
            int owned = AssetsManager.ReadShopData().Food.Count;
            Play.Save(p => p.GameLevel = (raised == 0 ? 12 : raised) - 1);
            EventCenter.Broadcast(EventDefine.OpenSuccPanel, true);
            Play.Click("SuccPanel/ReceiveBtn");
            Play.Seconds(2f);
            // Traced: 2 and 3 unlock, 12 and 22 match raised % 10 == 2, while 4, 6 and 13 don't;
            // for the 0 entry 0 % 10 is 0, so no unlock is expected even though level 12 is used.
            bool unlocks = raised == 2 || raised == 3 || raised % 10 == 2;
            Assert.Equal(unlocks ? owned + 1 : owned, AssetsManager.ReadShopData().Food.Count);
            Assert.Equal(unlocks, Play.Shown("UnLockPanel"));
            if (unlocks) Play.Click("UnLockPanel/ReturnBtn");
            Play.Seconds(1f);
        }
    }

    /// <summary>
    /// Ids map to groups by range: below 209 is group 1, 209 to 217 group 2, 218 to 226 group 3,
    /// the rest group 4. NoFood is copied with ToList first because each Add call removes the id
    /// from it.
    /// </summary>
    static void OwnAllFoods(ShopData shop)
    {
        foreach (int id in shop.NoFood.ToList())
            typeof(ShopData).GetMethod("AddFood" + (id < 209 ? 1 : id < 218 ? 2 : id < 227 ? 3 : 4)).Invoke(shop, new object[] { id });
    }

    [Fact]
    public void Tasks_EachIdGroupTakesItsProgress_AndAReplacementNeverRepeatsAnId()
    {
        string dir = Play.Boot();
        Play.Save(p => p.GameLevel = 2);
        // One task from each id group is saved, with targets 5, 3 and 300, and Boot reruns on the
        // same directory so the game loads them.
        AssetsManager.SaveTaskDatas(new[] { new TaskData(1, 5, 0, 100, "通关5次"), new TaskData(4, 3, 0, 100, "达成3次5倍连击"), new TaskData(7, 300, 0, 100, "切300片食物") }.ToList());
        Play.Boot(dir);
        Play.Seconds(0.5f);
        // One GameOverData(40, 1) and one FinishLevel are expected to leave the three tasks at 2,
        // 1 and 40, each group taking a different value.
        EventCenter.Broadcast(EventDefine.GameOverData, 40, 1);
        EventCenter.Broadcast(EventDefine.FinishLevel);
        Assert.Equal(new[] { 2, 1, 40 }, AssetsManager.GetTaskDatas().Select(t => t.CurFinish));
        List<TaskConfig> configs = AssetsManager.GetTaskList();

        for (int i = 0; i < 20; i++)
        {
            // Claims rotate through the three slots; after each one the ids must stay distinct,
            // each task's text and award must match its config row, and the TaskTool children of
            // TaskCon must show the same ids.
            EventCenter.Broadcast(EventDefine.GetTaskAwark, AssetsManager.GetTaskDatas()[i % 3].TaskID);
            var ids = AssetsManager.GetTaskDatas().Select(t => t.TaskID).ToList();
            Assert.Equal(3, ids.Distinct().Count());
            Assert.All(AssetsManager.GetTaskDatas(), t => Assert.Equal((configs[t.TaskID].TaskDetails, configs[t.TaskID].TaskAwark), (t.TaskDetails, t.TaskAward)));
            Assert.Equal(ids.OrderBy(id => id), GameObject.Find("TaskCon").GetComponentsInChildren<TaskTool>().Select(t => t.TaskID).OrderBy(id => id));
        }
        // No claim may log an error through Debug.
        Assert.Empty(Debug.errors);

        TaskTool tool = GameObject.Find("TaskCon").GetComponentInChildren<TaskTool>();
        // Two coin effects start 0.4 seconds apart; two seconds later no active child named Coin
        // may remain under the tool.
        tool.InitCoin(tool.transform);
        Play.Seconds(0.4f);
        tool.InitCoin(tool.transform);
        Play.Seconds(2);
        Assert.DoesNotContain(tool.transform.Cast<Transform>(), c => c.name.StartsWith("Coin") && c.gameObject.activeSelf);
    }

    [Fact]
    public void Cut_ComboIsClamped_SetsTheLevelAndBoardSpeed_AndANormalBoardCostsTwoThousand()
    {
        Play.Boot();
        Cut cut = Object.FindObjectOfType<Cut>();
        // Combo is held within 0 to 7500 whichever way it overshoots.
        cut.changeCombo(-500);
        Assert.Equal(0, cut.combo);
        cut.changeCombo(100000);
        Assert.Equal(7500, cut.combo);
        // Tuples are (combo, level, board speed): each 1500 of combo lowers speed by 3, so 1500
        // stays at level 0 and -20, while 1501 gives level 1 and -23.
        var levels = new[] { (1500, 0, -20f), (1501, 1, -23f), (3001, 2, -26f), (4501, 3, -29f), (6001, 4, -32f) };
        foreach (var (combo, level, speed) in levels)
        {
            cut.combo = combo;
            // changeCombo(0) recomputes level and speed from the combo set directly above.
            cut.changeCombo(0);
            Assert.Equal(level, cut.comboToLevel());
            Assert.Equal(speed, cut.movement.speed);
        }

        var generator = Object.FindObjectOfType<Generator>();
        // Slot 1 gets slot 0's prefab, so either choice the generator makes yields the same board.
        generator.boardsPfb[1] = generator.boardsPfb[0];
        Animator animator = cut.GetComponent<Animator>();
        Play.PlayUntil(() => Player.Ahead().Any(x => x.tag == "normal_board" && x.d < 2.5f));
        cut.combo = 6000;
        // Presses repeat, at most 20 times, until the animator flag is set; 6000 minus the 2000
        // cost gives 4000, and the range allows up to 100 more lost by the presses.
        for (int i = 0; i < 20 && !animator.GetBool("isCutNormalBoard"); i++) Player.Press(1);
        Assert.True(animator.GetBool("isCutNormalBoard"));
        Assert.InRange(cut.combo, 3900, 4000);
        Play.Seconds(0.5f);
        // Half a second later the flag must be cleared again.
        Assert.False(animator.GetBool("isCutNormalBoard"));
    }

    [Fact]
    public void Cut_TheSplashTakesTheFoodsColour_AndAGraterRemovesTheSliceAtOnce()
    {
        Play.Boot();
        Play.PlayUntil(() => GameRoot.Instance.curScore > 0);
        Slice cut = GameObject.Find("Ground").GetComponentsInChildren<Slice>().First(s => s.isCutted);
        // The cut slice's parent name is the key into Utils.particle_color, and the splat's start
        // colour must equal that entry.
        Color colour = Utils.particle_color[cut.transform.parent.name];
        Assert.Equal(colour, GameObject.Find("Prefabs/GreenBloodSplatWide").GetComponent<ParticleSystem>().main.startColor);

        Play.Save(p => p.Knife = "knife100");
        EventCenter.Broadcast(EventDefine.ChangeKnife);
        // The uncut slice with the lowest z is chosen as the next one reached.
        Slice target = GameObject.Find("Ground").GetComponentsInChildren<Slice>().Where(s => !s.isCutted).OrderBy(s => s.transform.position.z).First();
        Play.PlayUntil(() => target.isCutted);
        Player.Frames(1);
        // Unity's overloaded == reports a destroyed object as null, so the slice is gone one frame
        // after the cut.
        Assert.True(target == null);
        Assert.True(GameObject.Find("Prefabs/GrateParticleSystem").GetComponent<ParticleSystem>().isPlaying);
    }

    [Fact]
    public void Generator_EveryFifthLevelIsAGoldRound_OtherwiseThreeShopFoods()
    {
        Play.Boot();
        foreach (int level in new[] { 4, 5, 6, 10 })
        {
            Play.Save(p => p.GameLevel = level);
            EventCenter.Broadcast(EventDefine.ResetGame);
            Player.Frames(1);
            string[] foods = Object.FindObjectOfType<Generator>().cutThingsPfb.Select(f => f.name).ToArray();
            // Levels 5 and 10 hold only food290; levels 4 and 6 must include all three of food200,
            // food201 and food202.
            if (level % 5 == 0) Assert.Equal(new[] { "food290" }, foods);
            else Assert.Equal(3, foods.Intersect(new[] { "food200", "food201", "food202" }).Count());
        }
    }

    [Fact]
    public void TimeSvc_CountsItsUnits_AndRepeatsATaskItsCountOfTimes()
    {
        Play.Boot();
        var calls = new List<(string task, float at)>();
        int tid = 0;
        // tid is read inside the callback after the assignment has run, so a mismatched id would
        // be recorded as "repeat?".
        tid = TimeSvc.Instance.AddTimeTask(id => calls.Add(("repeat" + (id == tid ? "" : "?"), Time.time)), 0.5, PETimeUnit.Second, 3);
        // 0.01 minutes is 0.6 seconds and the third task's default unit gives 0.2, so the order
        // traces as 0.2, 0.5, 0.6, 1.0, 1.5 with the repeating task firing exactly three times.
        TimeSvc.Instance.AddTimeTask(id => calls.Add(("minute", Time.time)), 0.01, PETimeUnit.Minute);
        TimeSvc.Instance.AddTimeTask(id => calls.Add(("millisecond", Time.time)), 200);
        float start = Time.time;
        Play.Seconds(3f);
        Assert.Equal(new[] { "millisecond", "repeat", "minute", "repeat", "repeat" }, calls.Select(c => c.task));
        Assert.Equal(new[] { 0.2f, 0.5f, 0.6f, 1.0f, 1.5f }, calls.Select(c => c.at - start), new Near());
    }

    class Near : IEqualityComparer<float>
    {
        /// <summary>
        /// Floats count as equal within one frame plus 0.001; GetHashCode returns a constant, so
        /// Equals alone decides.
        /// </summary>
        public bool Equals(float a, float b) => Mathf.Abs(a - b) <= Engine.FrameTime + 0.001f;
        public int GetHashCode(float f) => 0;
    }

    [Fact]
    public void EventCenter_ListenersAreAddedAndRemoved_AndABroadcastWithNoneDoesNothing()
    {
        var heard = new List<string>();
        CallBack<int> a = n => heard.Add("a" + n);
        CallBack<int> b = n => heard.Add("b" + n);
        // A broadcast before any listener is added must not throw and is heard by no one.
        EventCenter.Broadcast(EventDefine.CoinLockScene, 1);
        EventCenter.AddListener(EventDefine.CoinLockScene, a);
        EventCenter.AddListener(EventDefine.CoinLockScene, b);
        EventCenter.Broadcast(EventDefine.CoinLockScene, 2);
        EventCenter.RemoveListener(EventDefine.CoinLockScene, a);
        EventCenter.Broadcast(EventDefine.CoinLockScene, 3);
        // Broadcasting a string to int listeners throws InvalidCastException and reaches neither
        // listener.
        Assert.Throws<System.InvalidCastException>(() => EventCenter.Broadcast(EventDefine.CoinLockScene, "x"));
        EventCenter.RemoveListener(EventDefine.CoinLockScene, b);
        EventCenter.Broadcast(EventDefine.CoinLockScene, 4);
        Assert.Equal(new[] { "a2", "b2", "b3" }, heard);
    }

    [Fact]
    public void Saves_FirstRunDefaults_RoundTrips_AndTheConfigs()
    {
        string dir = Play.FreshSaves();
        PlayerData player = AssetsManager.ReadPlayerData();
        // ToString joins the fields with '-'; a first run gives 2000 gold and knife1.
        Assert.Equal("1-1-0-2000-knife1-", player.ToString());
        player.Golds = 7; player.Knife = "knife100";
        AssetsManager.SavePlayerData(player);
        Assert.Equal("1-1-0-7-knife100-", AssetsManager.ReadPlayerData().ToString());

        SetData set = AssetsManager.ReadSetData();
        Assert.Equal((0, 1, 0), (set.Shake, set.Sound, set.FragileTool));
        AssetsManager.SaveSetData(new SetData { Shake = 1, Sound = 0, FragileTool = 1 });
        set = AssetsManager.ReadSetData();
        Assert.Equal((1, 0, 1), (set.Shake, set.Sound, set.FragileTool));

        AssetsManager.SaveTaskDatas(new List<TaskData> { new TaskData(8, 500, 12, 200, "切500片食物") });
        Assert.Equal("任务ID:8，任务描述：切500片食物,完成任务总数：500,完成了几次：12，任务奖励：200", AssetsManager.GetTaskDatas().Single().ToString());
        // Only these three files may appear under StreamingFile in the fresh directory.
        Assert.Equal(new[] { "PlayerData.json.txt", "SetData.json.txt", "TaskData.json.txt" }, Directory.GetFiles(Path.Combine(dir, "StreamingFile")).Select(Path.GetFileName).OrderBy(f => f));

        Assert.Equal("id : 2  slicable_name:  food200,  food202,  food203,  ", AssetsManager.GetLevelData("2").ToString());
        List<TaskConfig> configs = AssetsManager.GetTaskList();
        // Config ids equal their list index, which the task test relies on when it indexes configs
        // by TaskID.
        Assert.Equal(Enumerable.Range(0, 9), configs.Select(c => c.id));
        Assert.Equal("ID:6,TaskTotal：100,TaskAwark:50,TaskDetails切100片食物", configs[6].ToString());
    }

    [Fact]
    public void Chest_ThreeBoxesInTenGiveTheFirstLockedKnife_ElseAHundredCoins()
    {
        Play.Boot();
        EventCenter.Broadcast(EventDefine.OpenChestPanel);
        Player.Frames(1);
        int knives = 0, coins = 0;
        for (int i = 0; i < 20; i++)
        {
            // first is 0 when NoKnifes1 is empty, since FirstOrDefault then returns the default.
            int first = AssetsManager.ReadShopData().NoKnifes1.FirstOrDefault(), gold = Play.Coins;
            EventCenter.Broadcast(EventDefine.ShowAwark, 0);
            if (AssetsManager.ReadShopData().Knifes1.Contains(first))
            {
                knives++;
                Assert.Equal("knife" + first, Play.Get<Image>("Box1/AwarkTool").sprite.name);
            }
            else
            {
                coins++;
                Assert.Equal(gold + 100, Play.Coins);
                Assert.Equal("100", Play.Text("Box1/AwarkCoin/AwarkTxt"));
            }
        }
        // The result varies per draw: twenty draws must give at least one knife and more coin
        // results than knives, and curBox counts every draw.
        Assert.True(knives > 0 && coins > knives);
        Assert.Equal(20, GameRoot.Instance.curBox);

        Play.Shop(s => { foreach (int id in s.NoKnifes1.ToList()) s.AddKnifes1(id); });
        int before = Play.Coins;
        // With every group-1 knife owned, ten draws at index 2 must all pay 100 coins, 1000 in
        // all.
        for (int i = 0; i < 10; i++) EventCenter.Broadcast(EventDefine.ShowAwark, 2);
        Assert.Equal(before + 1000, Play.Coins);
    }
}
