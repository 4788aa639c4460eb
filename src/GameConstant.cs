using UnityEngine;

/// <summary>
/// The shop pages' prices, the task panel's trophy award and Generator's gold-rush period. The
/// unlock buttons' texts spell the prices out on their own.
/// </summary>
public class GameConstant
{
    #region 解锁指定数量的金币解锁刀具等或者获得指定奖励的相应数量，这里做统一的proper表
    //解锁刀具 所需金币
    public const int NumberOfGoldToUnlockTheKnife = 1000;//这是开启一把刀的金币数量
    //解锁砧板  所需金币数量 
    public const int NumberOfGoldToUnlockTheBar = 1000;
    //解锁食物  所需金币数量  
    public const int NumberOfGoldToUnlockTheFood = 500;
    //任务完成基础奖励金币  
    public const int TaskFinishAwark = 100;
    //播放淘金热
    public const int TaoJinReZhouQi = 5;
    #endregion
}
