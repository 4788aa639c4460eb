using UnityEngine;

/// <summary>
/// Values are set explicitly; keep existing numbers fixed when adding members, since int casts map
/// by number.
/// </summary>
public enum BarType
{
    Ordinary = 0,
    Rare = 1,
    Epic=2,
}

public enum ButtonTypes
{
    NotDefined,
    Previous,
    Next,
}

/// <summary>
/// 普通回调函数
/// </summary>
public delegate void CallBack();

/// <summary>
/// 泛型回调函数：参数为T类
/// </summary>
/// <typeparam name="T"></typeparam>
/// <param name="arg"></param>
public delegate void CallBack<T>(T arg);

/// <summary>
/// 泛型回调函数：参数为T类和X类
/// </summary>
/// <typeparam name="T"></typeparam>
/// <typeparam name="X"></typeparam>
/// <param name="arg1"></param>
/// <param name="arg2"></param>
public delegate void CallBack<T, X>(T arg1, X arg2);

/// <summary>
/// 泛型回调函数：参数为T类、X类和Y类
/// </summary>
/// <typeparam name="T"></typeparam>
/// <typeparam name="X"></typeparam>
/// <typeparam name="Y"></typeparam>
/// <param name="arg1"></param>
/// <param name="arg2"></param>
/// <param name="arg3"></param>
public delegate void CallBack<T, X, Y>(T arg1, X arg2, Y arg3);

/// <summary>
/// 泛型回调函数：参数为T类、X类、Y类和Z类
/// </summary>
/// <typeparam name="T"></typeparam>
/// <typeparam name="X"></typeparam>
/// <typeparam name="Y"></typeparam>
/// <typeparam name="Z"></typeparam>
/// <param name="arg1"></param>
/// <param name="arg2"></param>
/// <param name="arg3"></param>
/// <param name="arg4"></param>
public delegate void CallBack<T, X, Y, Z>(T arg1, X arg2, Y arg3, Z arg4);


/// <summary>
/// Members take implicit ordinals, so inserting one shifts every later value; add new events at the
/// end if ordinals are stored or compared.
/// </summary>
public enum EventDefine
{
    //StartPanel
    StartPanel,
    OpenMenuPanel,
    OpenSetPanel,
    OpenShopPanel,
    OpenTaskPanel,
    OpenLevelPanel,
    OpenSuccPanel,
    OpenGoldPanel,
    OpenGameingPanel,
    OpenUnLockPanel,
    OpenIsContinuePanel,
    OpenShowLosePanel,
    OpenAwarkPanel,
    OpenTeachingPanel,
    OpenStandGamingPanel,
    OpenSceneChangePanel,
    OpenChestPanel,
    OpenGoldRushPanel,
    ResetGame,


    /// <summary>
    /// 增加货币
    /// </summary>
    AddTotalCoin,

    OpenBox,

    FinishLevel,
    GetTaskAwark,

    CoinLockKnife,

    CoinLockBar,

    CoinLockFood,

    CoinLockScene,

    HideShopBtn,

    ShowAwark,

    TaskFinish,

    GameStart,

    CuttedSlice,

    CutProgress,

    ComboProgress,

    GameBoardWin,

    UpdateScore,

    ChangeKnife,

    GameOverData,

    TaoJinRe,
}


/// <summary>
/// Explicit numbers; an int cast to GoodsType maps 0 to Knife through 3 to Scenes.
/// </summary>
public enum GoodsType
{
    Knife = 0,
    Bar = 1,
    Food=2,
    Scenes=3,
}

/// <summary>
/// 宝箱编号，数值就是 ChestPanel.boxes 的下标
/// </summary>
public enum BoxID
{
    Box1 = 0,
    Box2 = 1,
    Box3 = 2,
}

/// <summary>
/// Explicit numbers from 0 to 4; keep them when reordering.
/// </summary>
public enum FoodType
{
    Vegetables=0,//蔬菜
    Fruits=1,//水果
    Pizza=2,//披萨
    Sweet=3,//甜品
    Asia=4,//亚洲风味
}

/// <summary>
/// Numbered 0 to 4 in the order the members are listed.
/// </summary>
public enum KnifeType //刀具
{
    Ordinary = 0,//普通
    Survival = 1,//生存
    Epic=2,//史诗
    Weird=3,//古怪
    Legend=4//传奇
}

/// <summary>
/// Ordered from smallest to largest unit, so a larger value means a coarser unit.
/// </summary>
public enum PETimeUnit
{
    Millisecond = 0,

    Second = 1,

    Minute = 2,

    Hour = 3,

    Day = 4,
}

public enum ThemeType
{
    Simple,
    Scene,
    
}

/**
 * 触摸事件状态
 * TOUCH_BEGIN 为触摸开始
 * TOUCH_MOVE 为触摸移动
 * TOUCH_END 为触摸结束
 */
 public enum TouchType
 {
     /// <summary>
     /// Declared in the order a touch happens: begin, move, end.
     /// </summary>
     TOUCH_BEGIN,
     TOUCH_MOVE,
     TOUCH_END
 };
