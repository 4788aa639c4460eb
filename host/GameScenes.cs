/*
 * Builds in code every object the game scripts look up, then starts the game. Boot first registers
 * prefabs, sprites, audio clips and the AssetsManager under Resources paths. It then registers
 * SampleScene's builder and builds the boot scene through Engine. The boot scene is GameRoot with
 * its services and a Canvas of panels whose child names match the names each panel passes to
 * transform.Find, so renaming a node here breaks that panel's Init. SampleScene's Generator
 * receives prefabs that RegisterAssets keeps in static fields, so RegisterAssets must run before
 * that scene is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// What Unity would load: the boot scene, SampleScene and the assets under Resources. All of it is
/// blank placeholders with the components, child names and inspector fields the scripts use.
/// </summary>
public static class GameScenes
{
    /// <summary>
    /// Food ids 200 through 232 (33 values) plus 290; each gets a prefab at Prefabs/food{id} and a
    /// sprite at FoodSpr/food{id}, and the shop's food pages cover 200 to 232.
    /// </summary>
    public static readonly int[] FoodIds = Enumerable.Range(200, 33).Append(290).ToArray();
    /// <summary>
    /// Knife ids 1 through 45 and 100 through 126; the shop splits these into pages of nine
    /// consecutive ids (1–9, 10–18 … 118–126), so every slot id a page creates has a registered
    /// prefab here.
    /// </summary>
    public static readonly int[] KnifeIds = Enumerable.Range(1, 45).Concat(Enumerable.Range(100, 27)).ToArray();
    /// <summary>
    /// Prefabs made by RegisterAssets and handed to the Generator in BuildSampleScene; they stay
    /// null until RegisterAssets has run.
    /// </summary>
    static GameObject normalBoard, metalBoard, pillow, tiao, coin;

    /// <summary>Registers the assets and SampleScene, then loads the boot scene.</summary>
    public static void Boot()
    {
        RegisterAssets();
        Engine.RegisterScene("SampleScene", BuildSampleScene);
        Engine.Build(BuildBootScene);
    }

    /// <summary>
    /// SetParent with false keeps the new object's local transform values under the parent; a null
    /// parent leaves it at the scene root, and active false deactivates it right after creation.
    /// </summary>
    static GameObject Node(Transform parent, string name, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        if (!active) go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Node plus one added component, returned so callers can set its fields; panels are built this
    /// way so the panel script sits on the node their own Find calls start from.
    /// </summary>
    static T Node<T>(Transform parent, string name, bool active = true) where T : Component => Node(parent, name, active).AddComponent<T>();
    /// <summary>
    /// A button node with an Image; it returns the transform so a label can hang under it, as Page
    /// does with lockTxt and AdvTxt.
    /// </summary>
    static Transform Btn(Transform parent, string name, bool active = true) { var b = Node<Button>(parent, name, active); b.gameObject.AddComponent<Image>(); return b.transform; }
    static Text Txt(Transform parent, string name, string text = "") { var t = Node<Text>(parent, name); t.text = text; return t; }
    /// <summary>
    /// The sprite carries only a name, and that name is what Player.Describe prints for an Image.
    /// </summary>
    static Sprite Sprite(string name) => new Sprite { name = name };

    static T Renderer<T>(GameObject go, Vector3 size) where T : Renderer { var r = go.AddComponent<T>(); r.size = size; return r; }

    /// <summary>
    /// An Engine asset with a tag and a mesh renderer of the given size; the tag is what
    /// Player.Ahead reports for an item riding the conveyor.
    /// </summary>
    static GameObject Asset(string name, Vector3 size, string tag = "Untagged")
    {
        GameObject go = Engine.NewAsset(name);
        go.tag = tag;
        Renderer<MeshRenderer>(go, size);
        return go;
    }

    static void RegisterAssets()
    {
        var assets = ScriptableObject.CreateInstance<AssetsManager>();
        // Every AudioClip field of AssetsManager, found by reflection, gets a clip named after the
        // field, so a newly added clip field is filled without changing this loop.
        foreach (FieldInfo f in typeof(AssetsManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            f.SetValue(assets, new AudioClip { name = f.Name });
        // Two-entry arrays: the first sprite is named ...On and the second ...Off.
        assets.SetSprite = new[] { Sprite("SetOn"), Sprite("SetOff") };
        assets.ClickChangeBG = new[] { Sprite("TabOn"), Sprite("TabOff") };
        assets.OtherSp = Sprite("OtherSp");
        assets.CurrSp = Sprite("CurrSp");
        // Coin needs an Image, and Hint needs a Text child because HintLogUtil writes its message
        // through GetComponentInChildren<Text>.
        assets.Coin = Engine.NewAsset("Coin");
        assets.Coin.AddComponent<Image>();
        assets.Hint = Engine.NewAsset("Hint");
        Txt(assets.Hint.transform, "HintTxt");
        assets.Task = TaskPrefab();
        // Boot runs this before building the boot scene, whose BuildSuccess reads Coin through
        // AssetsManager.GetAssets.
        Resources.Register("AssetsManager", assets);

        foreach (int id in FoodIds)
        {
            Resources.Register("Prefabs/food" + id, FoodPrefab(id));
            Resources.Register("FoodSpr/food" + id, Sprite("food" + id));
        }
        foreach (int id in KnifeIds)
        {
            // Knife prefabs are tall thin boxes, 0.5 by 3 by 0.5.
            Resources.Register("Knifes/knife" + id, Asset("knife" + id, new Vector3(0.5f, 3, 0.5f)));
            Resources.Register("KnifeSpr/knife" + id, Sprite("knife" + id));
        }
        foreach (string path in new[] { "Effect/SuccEffect", "Effect/BoxEffect", "Prefabs/GreenBloodSplatWide", "Prefabs/GrateParticleSystem" })
        {
            // The asset is named by the part after the first slash, e.g. Effect/SuccEffect becomes
            // SuccEffect.
            GameObject effect = Engine.NewAsset(path.Substring(path.IndexOf('/') + 1));
            effect.AddComponent<ParticleSystem>();
            effect.AddComponent<ParticleSystemRenderer>();
            Resources.Register(path, effect);
        }

        // Boards carry the tags normal_board and metal_board and a collider the same size as their
        // renderer; the pillow also gets a Pillow component.
        normalBoard = Asset("NormalBoard", new Vector3(6, 1, 2), "normal_board");
        normalBoard.AddComponent<BoxCollider>().size = new Vector3(6, 1, 2);
        metalBoard = Asset("MetalBoard", new Vector3(6, 1, 2), "metal_board");
        metalBoard.AddComponent<BoxCollider>().size = new Vector3(6, 1, 2);
        pillow = Asset("Pillow", new Vector3(4, 2, 2));
        pillow.AddComponent<BoxCollider>().size = new Vector3(4, 2, 2);
        pillow.AddComponent<Pillow>();
        // Tiao has no renderer of its own: its mesh is on a Mesh child.
        tiao = Engine.NewAsset("Tiao");
        Renderer<MeshRenderer>(Node(tiao.transform, "Mesh"), new Vector3(0.3f, 0.3f, 2));
        coin = Asset("GoldCoin", new Vector3(1, 1, 0.2f));
    }

    // A food: the whole (hidden by InitCuttable) and four slices along the conveyor.
    static GameObject FoodPrefab(int id)
    {
        GameObject food = Asset("food" + id, new Vector3(2, 2, 2));
        food.AddComponent<InitCuttable>();
        for (int i = 0; i < 4; i++)
        {
            GameObject slice = Node(food.transform, "slice" + (i + 1));
            // Slices sit at local z −0.75, −0.25, 0.25 and 0.75, each 0.4 deep, so together they
            // span −0.95 to 0.95 of the 2-unit body with 0.1 gaps between them.
            slice.transform.localPosition = new Vector3(0, 0, -0.75f + 0.5f * i);
            Renderer<MeshRenderer>(slice, new Vector3(2, 2, 0.4f));
        }
        return food;
    }

    static GameObject TaskPrefab()
    {
        // The task row prefab; TaskDetails, TaskProgress/CurProgress, TaskAward and the hidden
        // Awarkbtn are the children placed under its TaskTool.
        GameObject task = Engine.NewAsset("Task");
        task.AddComponent<TaskTool>();
        Txt(task.transform, "TaskDetails");
        Node<Image>(Node(task.transform, "TaskProgress").transform, "CurProgress");
        Txt(task.transform, "TaskAward");
        Btn(task.transform, "Awarkbtn", false);
        return task;
    }

    static void BuildBootScene()
    {
        // All services are sibling components on the one GameRoot object, with two separate
        // AudioSources, one for gameAudio and one for uiAudio.
        var root = new GameObject("GameRoot");
        var gameRoot = root.AddComponent<GameRoot>();
        root.AddComponent<TimeSvc>();
        var audio = root.AddComponent<AudioSvc>();
        audio.gameAudio = root.AddComponent<AudioSource>();
        audio.uiAudio = root.AddComponent<AudioSource>();
        root.AddComponent<AdvertisementManager>();
        var sdk = root.AddComponent<SDKManager>();
        root.AddComponent<VibrationController>();
        root.AddComponent<HintLogUtil>();

        // Every panel is a direct child of Canvas, and Player.Show lists the active ones in the
        // order they are created here.
        Transform canvas = Node(root.transform, "Canvas").transform;
        gameRoot.startPanel = Node<StartPanel>(canvas, "StartPanel");

        Transform menu = Node<MenuPanel>(canvas, "MenuPanel").transform;
        foreach (string b in new[] { "ShopBtn", "TaskBtn", "TeachBtn" }) Btn(menu, b);

        Transform gold = Node<GoldPanel>(canvas, "GoldPanel").transform;
        // The coin counter text doubles as the SDKManager's CoinMoveToNode target.
        sdk.CoinMoveToNode = Txt(gold, "GoldTxt").transform;

        BuildShop(canvas);
        BuildTasks(canvas);
        BuildSuccess(canvas);

        Transform unlock = Node<UnLockPanel>(canvas, "UnLockPanel").transform;
        Btn(unlock, "ReturnBtn");
        Node<Image>(Node(unlock, "Award").transform, "UnLockImg");

        Btn(Node<TeachingPanel>(canvas, "TeachingPanel").transform, "ReturnBtn");

        Transform stand = Node<StandGamingPanel>(canvas, "StandGamingPanel").transform;
        Txt(stand, "LevelTxt");
        Node<Slider>(stand, "GameProgress");

        Btn(Node<ShowLosePanel>(canvas, "ShowLosePanel").transform, "RetryBtn");

        var chest = Node<ChestPanel>(canvas, "ChestPanel");
        // Three boxes whose boxID is their index cast to BoxID; ChestPanel.ShowAwark indexes this
        // array directly with the id it receives.
        chest.boxes = new BoxTool[3];
        for (int i = 0; i < 3; i++)
        {
            BoxTool box = chest.boxes[i] = Node<BoxTool>(chest.transform, "Box" + (i + 1));
            box.boxID = (BoxID)i;
            // The reward image and coin label start inactive.
            Node<Image>(box.transform, "AwarkTool", false);
            Txt(Node(box.transform, "AwarkCoin", false).transform, "AwarkTxt");
        }
        Btn(chest.transform, "ContinueBtn");

        Transform rush = Node<GoldRushPanel>(canvas, "GoldRushPanel").transform;
        Txt(rush, "CoinTxt");
        Btn(rush, "ReceiveBtn");

        Btn(Node<AwarkPanel>(canvas, "AwarkPanel").transform, "ReceiveBtn");

        // EventSystem sits under GameRoot, and Player.Show skips it when listing panels.
        Node<EventSystem>(root.transform, "EventSystem");
    }

    static void BuildShop(Transform canvas)
    {
        var shop = Node<ShopPanel>(canvas, "ShopPanel");
        Transform p = shop.transform;
        // One ToggleGroup on the shop panel joins every knife and bar slot across pages, while the
        // tab toggles get their own group under Togs; food slots get no toggle.
        var toolGroup = shop.gameObject.AddComponent<ToggleGroup>();
        Btn(p, "ReturnBtn");
        Txt(p, "Current", "刀");
        Transform togs = Node(p, "Togs").transform;
        var tabGroup = togs.gameObject.AddComponent<ToggleGroup>();
        foreach (string tab in new[] { "Knife", "Bar", "Food", "Theme" })
        {
            var toggle = Node<Toggle>(togs, tab);
            toggle.gameObject.AddComponent<Image>();
            toggle.group = tabGroup;
            Node<Image>(toggle.transform, tab + "Img");
            // Only the Knife tab starts on.
            toggle.isOn = tab == "Knife";
        }
        Transform knives = Node<ScrollRect>(p, "KnifeScrollView").transform;
        Transform bars = Node<ScrollRect>(p, "BarScrollView").transform;
        Transform foods = Node<ScrollRect>(p, "FoodScrollView").transform;
        Node<ScrollRect>(p, "ThemeScrollView");

        // Each page takes a block of nine consecutive ids, except the last food page, which takes
        // six (227–232).
        shop.knifeOrdunary = Page<KnifeOrdunary>(knives, 1, 9, toolGroup);
        shop.knifeSurvival = Page<KnifeSurvival>(knives, 10, 18, toolGroup);
        shop.knifeEpic = Page<KnifeEpic>(knives, 19, 27, toolGroup);
        Page<KnideWeird>(knives, 28, 36, toolGroup);
        Page<KnifeLegend>(knives, 37, 45, toolGroup);
        shop.barOrdunary = Page<BarOrdunary>(bars, 100, 108, toolGroup);
        shop.barRare = Page<BarRare>(bars, 109, 117, toolGroup);
        shop.barEpic = Page<BarEpic>(bars, 118, 126, toolGroup);
        // A null group makes Page build food slots instead of knife slots.
        shop.foodVegetables = Page<FoodVegetables>(foods, 200, 208, null);
        shop.foodFruits = Page<FoodFruits>(foods, 209, 217, null);
        shop.foodPizza = Page<FoodPizza>(foods, 218, 226, null);
        shop.foodSweet = Page<FoodSweet>(foods, 227, 232, null);
    }

    // A shop page with its buttons and one slot a tool, in its inspector array Tools.
    static T Page<T>(Transform view, int first, int last, ToggleGroup group) where T : ShopGoods
    {
        // The page is named after its type, which is the first name Player.Find searches for, e.g.
        // KnifeOrdunary/UnlockBtn.
        T page = Node<T>(view, typeof(T).Name);
        Transform p = page.transform;
        Txt(Btn(p, "UnlockBtn"), "lockTxt");
        Txt(Btn(p, "AdvBtn"), "AdvTxt");
        Node<PrizeBoxGet>(p, "PrizeBoxGet", false);
        // Tools is found by reflection so one method can fill arrays of different element types;
        // for first 1 and last 9 this is a nine-element array, with each slot at index id − first.
        FieldInfo field = typeof(T).GetField("Tools");
        Array tools = Array.CreateInstance(field.FieldType.GetElementType(), last - first + 1);
        for (int id = first; id <= last; id++)
            tools.SetValue(group == null ? (Component)FoodSlot(p, id) : KnifeSlot(p, id, group), id - first);
        field.SetValue(page, tools);
        return page;
    }

    static GameTool KnifeSlot(Transform page, int id, ToggleGroup group)
    {
        var tool = Node<GameTool>(page, "Tool" + id);
        tool.KnifeID = id;
        // Each knife slot is a Toggle in the shared group, with isChoose, Goods and isUnLock
        // children; Player.Describe reports isChoose and isUnLock by name when they are active.
        tool.gameObject.AddComponent<Toggle>().group = group;
        foreach (string child in new[] { "isChoose", "Goods", "isUnLock" }) Node(tool.transform, child);
        return tool;
    }

    static FoodTool FoodSlot(Transform page, int id)
    {
        var tool = Node<FoodTool>(page, "Tool" + id);
        tool.FoodID = id;
        // A food slot's parts are assigned straight into FoodTool's fields, not looked up by name.
        tool.UnlockGoods = Node<Image>(tool.transform, "UnlockGoods");
        tool.isUnLock = Node(tool.transform, "isUnLock");
        tool.mToUnlockGoods = Node<ToUnlockGoods>(tool.transform, "ToUnlockGoods");
        Node<Image>(tool.mToUnlockGoods.transform, "GoodsSpr");
        Transform progress = Node(tool.mToUnlockGoods.transform, "UnLockProgress").transform;
        Node<Image>(progress, "CurProgress");
        Txt(progress, "ProgressTxt");
        return tool;
    }

    static void BuildTasks(Transform canvas)
    {
        var panel = Node<TaskPanel>(canvas, "TaskPanel");
        // The return button sits under BG/TitleBG, and the award button under Award starts hidden.
        Transform bg = Node(panel.transform, "BG").transform;
        Btn(Node(bg, "TitleBG").transform, "ReturnBtn");
        Transform award = Node(bg, "Award").transform;
        Transform schedule = Node(award, "Schedule").transform;
        // Seven trophies, each with an isAcc child that starts hidden.
        panel.accomplishes = new Accomplish[7];
        for (int i = 0; i < 7; i++)
        {
            panel.accomplishes[i] = Node<Accomplish>(schedule, "Trophy" + (i + 1));
            Node(panel.accomplishes[i].transform, "isAcc", false);
        }
        Btn(award, "Awarkbtn", false);
        panel.TaskCon = Node(bg, "TaskCon").transform;
        panel.CoinMoveToNode = Node(panel.transform, "CoinMoveToNode").transform;
    }

    static void BuildSuccess(Transform canvas)
    {
        var panel = Node<SuccPanel>(canvas, "SuccPanel");
        Transform p = panel.transform;
        // The coin prefab comes from the AssetsManager registered by RegisterAssets.
        panel.Coin = AssetsManager.GetAssets().Coin;
        Btn(p, "ReceiveBtn");
        // AwardCount starts with the text 10.
        Txt(Node(p, "Award").transform, "AwardCount", "10");
        Transform score = Node(p, "Score").transform;
        Txt(score, "CurScore");
        Txt(score, "HighestScore");
        Node(p, "CoinMoveToNode");
        Transform track = Node(p, "Prizes").transform;
        // Three prizes, each starting with Acquire hidden and UnAcquire shown.
        panel.prizes = new Prize[3];
        for (int i = 0; i < 3; i++)
        {
            panel.prizes[i] = Node<Prize>(track, "Prize" + (i + 1));
            Node(panel.prizes[i].transform, "Acquire", false);
            Node(panel.prizes[i].transform, "UnAcquire");
        }
    }

    /// <summary>
    /// SampleScene's objects sit at the scene root, not under GameRoot.
    /// </summary>
    static void BuildSampleScene()
    {
        var camera = Node<Camera>(null, "Main Camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 12, -12);
        Node<Light>(null, "Spot Light");
        Node(null, "OverCameraObj").transform.position = new Vector3(0, 30, -180);
        var eff = Node<EffMgr>(null, "Eff");
        eff.winPS1 = Node<ParticleSystem>(eff.transform, "WinPS1");
        eff.winPS2 = Node<ParticleSystem>(eff.transform, "WinPS2");
        // Ground carries the Movement and is the Generator's parent; Player.Ahead reads Ground's
        // children as the items on the conveyor.
        var ground = Node<Movement>(null, "Ground");
        Transform boilerRoom = Node(null, "BoilerRoom").transform;
        boilerRoom.position = new Vector3(0, 10, -200);

        var generator = Node<Generator>(null, "Generator");
        // The Generator sits 80 units along z from the knife, which keeps its default position at
        // the origin.
        generator.transform.position = new Vector3(0, 0, 80);
        generator.levelSliceCount = 40;
        generator.minDis = 2;
        generator.maxDis = 6;
        generator.parent = ground.gameObject;
        generator.boilerRoomTarget = boilerRoom;
        generator.boardsPfb = new[] { normalBoard, metalBoard };
        generator.pillowPfbs = new[] { pillow };
        generator.tiaoPrefab = tiao;
        generator.coinPrefab = coin;

        // The spot where cut pieces splash stays beside the knife: Cut clears the knife's children.
        Transform effPos = Node(null, "EffPos").transform;
        var knife = Node<Cut>(null, "Knife");
        knife.movement = ground;
        knife.effPos = effPos;
        knife.groundTf = ground.transform;
        // The knife gets a KnifeAnimator controller and a 4 by 4 by 1 collider.
        knife.gameObject.AddComponent<Animator>().runtimeAnimatorController = new KnifeAnimator();
        knife.gameObject.AddComponent<BoxCollider>().size = new Vector3(4, 4, 1);

        var delete = Node<Delete>(null, "Delete");
        // Delete's wide, thin collider at z −15 lies behind the knife.
        delete.transform.position = new Vector3(0, 0, -15);
        delete.gameObject.AddComponent<BoxCollider>().size = new Vector3(20, 20, 2);
    }
}
