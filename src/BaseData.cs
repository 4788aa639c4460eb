/*
 * Plain data classes for the game's records: knife entries, level slice lists, player progress,
 * on/off settings, tasks, and the shop's unlock state. ShopData keeps each shop category as
 * numbered groups of owned and locked integer IDs plus combined totals. Each Add method moves one
 * ID from a group's locked list to its owned list, and the Refresh methods rebuild the totals by
 * joining the groups in order. The constructor seeds the ID ranges, and callers must run
 * RefreshKnifes, RefreshBars or Refresh before reading the knife or bar totals.
 */
using System.Collections.Generic;


//菜品基本数据
public class BaseData
{
    public int ID;
}


#region  饭碗



//饭碗数据
public class KnifeData : BaseData
{

    public string Name { get; set; }
    public string Type { get; set; }

    public int IsGet { get; set; }

    public int Condition { get; set; }


}

    //关卡数据
    public class LevelData
    {
        public int id;
        public List<string> slicable_name;
        public LevelData()
        {
            // The list is created here so callers and ToString can add to it or read it without a
            // null check; an empty list with id 5 prints "id : 5  slicable_name:  ".
            slicable_name = new List<string>();//初始化
        }

        public override string ToString()
        {
            // Every name gets a trailing separator, so ["a","b"] becomes "a,  b,  ".
            string str = "";
            foreach (string name in slicable_name)
            {
                str += name;
                str += ",  ";
            }
            return "id : " + id + "  slicable_name:  " + str;
        }

    }
#endregion

#region 关卡玩家信息
//关卡  章节   任务id    金币数量  使用饭碗 成就
[System.Serializable]
public class PlayerData
{
    public int GameLevel { get; set; }
    public int StandLevel { get; set; }
    //最高分
    public int HighestScorce { get; set; }
    public int Task { get; set; }
    public int Golds { get; set; }
    public string Knife { get; set; }

    public override string ToString()
    {
        // Fields are joined by dashes in the order GameLevel, StandLevel, Task, Golds, Knife, with
        // a trailing dash and without HighestScorce; for example 1, 2, 0, 500, "k" gives
        // "1-2-0-500-k-".
        return string.Format(this.GameLevel + "-" + this.StandLevel + "-" + this.Task 
            + "-" + this.Golds + "-" + this.Knife + "-");//格式化数据
    }



}
#endregion

#region 设置
//设置 ,1为开启，0为关闭
[System.Serializable]
public class SetData
{

    public int Shake { get; set; }
    public int Sound { get; set; }
    public int FragileTool { get; set; }
}
[System.Serializable]
public class TaskData
{
    public int TaskID { get; set; }
    public int TaskTotal { get; set; }
    public int CurFinish { get; set; }
    public int TaskAward { get; set; }
    public string TaskDetails { get; set; }

    public TaskData()
    { }
    /// <summary>
    /// Arguments are taken in the order id, total, finished count, award, details, which differs
    /// from the order ToString prints them in.
    /// </summary>
    public TaskData(int taskid,int taskTotal, int curFinish, int taskAward, string taskDetails)
    {
        this.TaskID = taskid;
        this.TaskTotal = taskTotal;
        this.CurFinish = curFinish;
        this.TaskAward = taskAward;
        this.TaskDetails = taskDetails;
    }
    public override string ToString()
    {
        return string.Format("任务ID:" +TaskID  +"，任务描述：" + TaskDetails + ",完成任务总数：" + TaskTotal + ",完成了几次：" + CurFinish + "，任务奖励：" + TaskAward);
    }


}

//商店数据

[System.Serializable]
public class ShopData
{
    #region 饭碗商店
    /// <summary>
    /// Knifes and NoKnifes are the combined totals; groups 1 to 5 are the lists that the Add
    /// methods change.
    /// </summary>
    public List<int> Knifes { get; set; }
    public List<int> NoKnifes { get; set; }
    public List<int> Knifes1 { get; set; }
    public List<int> NoKnifes1 { get; set; }
    public List<int> Knifes2 { get; set; }
    public List<int> NoKnifes2 { get; set; }
    public List<int> Knifes3 { get; set; }
    public List<int> NoKnifes3 { get; set; }
    public List<int> Knifes4 { get; set; }
    public List<int> NoKnifes4 { get; set; }
    public List<int> Knifes5 { get; set; }
    public List<int> NoKnifes5 { get; set; }


    /// <summary>
    /// Both totals are replaced by new lists, so a reference to the old Knifes taken earlier keeps
    /// its old contents; IDs appear in group order 1 to 5.
    /// </summary>
    public void RefreshKnifes()
    {
        Knifes = new List<int>();
        NoKnifes = new List<int>();
        Knifes.AddRange(Knifes1);
        Knifes.AddRange(Knifes2);
        Knifes.AddRange(Knifes3);
        Knifes.AddRange(Knifes4);
        Knifes.AddRange(Knifes5);

        NoKnifes.AddRange(NoKnifes1);
        NoKnifes.AddRange(NoKnifes2);
        NoKnifes.AddRange(NoKnifes3);
        NoKnifes.AddRange(NoKnifes4);
        NoKnifes.AddRange(NoKnifes5);
    }

    /// <summary>
    /// The ID is added even if it wasn't locked, and Remove only takes out its first occurrence;
    /// AddKnifes1(5) on fresh data leaves Knifes1 {1, 5} and NoKnifes1 {2, 3, 4, 6, 7, 8, 9}.
    /// </summary>
    public void AddKnifes1(int number)
    {
        Knifes1.Add(number);
        NoKnifes1.Remove(number);
        RefreshKnifes();

    }
    public void AddKnifes2(int number)
    {
        Knifes2.Add(number);
        NoKnifes2.Remove(number);
        RefreshKnifes();

    }
    public void AddKnifes3(int number)
    {
        Knifes3.Add(number);
        NoKnifes3.Remove(number);
        RefreshKnifes();

    }
    public void AddKnifes4(int number)
    {
        Knifes4.Add(number);
        NoKnifes4.Remove(number);
        RefreshKnifes();

    }
    public void AddKnifes5(int number)
    {
        Knifes5.Add(number);
        NoKnifes5.Remove(number);
        RefreshKnifes();

    }

    #endregion

    #region 竹码杯商店

    /// <summary>
    /// Bar and NoBar are totals rebuilt from groups 1–3 by RefreshBars.
    /// </summary>
    public List<int> Bar { get; set; }

    public List<int> NoBar { get; set; }

    public List<int> Bar1 { get; set; }
    public List<int> NoBar1 { get; set; }
    public List<int> Bar2 { get; set; }
    public List<int> NoBar2 { get; set; }
    public List<int> Bar3 { get; set; }
    public List<int> NoBar3 { get; set; }

    public void RefreshBars()
    {
        Bar = new List<int>();
        NoBar = new List<int>();
        Bar.AddRange(Bar1);
        Bar.AddRange(Bar2);
        Bar.AddRange(Bar3);

        NoBar.AddRange(NoBar1);
        NoBar.AddRange(NoBar2);
        NoBar.AddRange(NoBar3);

    }

    /// <summary>
    /// Rebuilds only the bar and knife totals; the food and scene totals are left as they are.
    /// </summary>
    public void Refresh()
    {
        RefreshBars();
        RefreshKnifes();

    }
    /// <summary>
    /// The same move-then-rebuild pattern as the knife groups, applied to bar groups 1 to 3.
    /// </summary>
    public void AddBars1(int number)
    {

        Bar1.Add(number);
        NoBar1.Remove(number);
        RefreshBars();
    }

    public void AddBars2(int number)
    {

        Bar2.Add(number);
        NoBar2.Remove(number);
        RefreshBars();

    }

    public void AddBars3(int number)
    {

        Bar3.Add(number);
        NoBar3.Remove(number);
        RefreshBars();
    }



    #endregion

    #region 食物商店

    public List<int> Food { get; set; }
    public List<int> NoFood { get; set; }
    public List<int> Food1 { get; set; }
    public List<int> NoFood1 { get; set; }
    public List<int> Food2 { get; set; }
    public List<int> NoFood2 { get; set; }
    public List<int> Food3 { get; set; }
    public List<int> NoFood3 { get; set; }
    public List<int> Food4 { get; set; }
    public List<int> NoFood4 { get; set; }
    public List<int> Food5 { get; set; }
    public List<int> NoFood5 { get; set; }

    /// <summary>
    /// Stays -1 until RefreshFood finds at least one locked food ID.
    /// </summary>
    public int ToUnlockFood = -1;

    public void RefreshFood()
    {
        Food = new List<int>();
        NoFood = new List<int>();
        Food.AddRange(Food1);
        Food.AddRange(Food2);
        Food.AddRange(Food3);
        Food.AddRange(Food4);
        Food.AddRange(Food5);

        NoFood.AddRange(NoFood1);
        NoFood.AddRange(NoFood2);
        NoFood.AddRange(NoFood3);
        NoFood.AddRange(NoFood4);
        NoFood.AddRange(NoFood5);
        // With no locked food left, ToUnlockFood keeps whatever value it had before rather than
        // going back to -1.
        if (NoFood.Count != 0)
        {
            ToUnlockFood = NoFood[0];
        }

    }

    /// <summary>
    /// On fresh data, AddFood1(203) moves 203 to Food1, and RefreshFood then sets ToUnlockFood to
    /// 204, the new head of NoFood1.
    /// </summary>
    public void AddFood1(int number)
    {
        Food1.Add(number);
        NoFood1.Remove(number);
        RefreshFood();

    }
    public void AddFood2(int number)
    {
        Food2.Add(number);
        NoFood2.Remove(number);
        RefreshFood();

    }
    public void AddFood3(int number)
    {
        Food3.Add(number);
        NoFood3.Remove(number);
        RefreshFood();

    }
    public void AddFood4(int number)
    {
        Food4.Add(number);
        NoFood4.Remove(number);
        RefreshFood();

    }
    public void AddFood5(int number)
    {
        Food5.Add(number);
        NoFood5.Remove(number);
        RefreshFood();

    }
    #endregion

    #region 背景
    /// <summary>
    /// Scenes and NoScenes are the totals that RefreshScenes rebuilds from groups 1 and 2.
    /// </summary>
    public List<int> Scenes { get; set; }
    public List<int> NoScenes { get; set; }
    public List<int> Scenes1 { get; set; }
    public List<int> NoScenes1 { get; set; }
    public List<int> Scenes2 { get; set; }
    public List<int> NoScenes2 { get; set; }

    public void RefreshScenes(int number)
    {
        Scenes = new List<int>();
        NoScenes = new List<int>();

        Scenes.AddRange(Scenes1);
        Scenes.AddRange(Scenes2);

        NoScenes.AddRange(NoScenes1);
        NoScenes.AddRange(NoScenes2);

    }
    /// <summary>
    /// Scenes and NoScenes are not rebuilt here; they change only when RefreshScenes runs.
    /// </summary>
    public void AddScenes1(int number)
    {
        Scenes1.Add(number);
        NoScenes1.Remove(number);

    }
    public void AddScenes2(int number)
    {
        Scenes2.Add(number);
        NoScenes2.Remove(number);

    }
    #endregion

    //初始化数据
    public ShopData()
    {
        #region 饭碗商品解锁初始化
        #region
        // Knife IDs run from 1 to 45: group 1 owns 1 and has 2 to 9 locked, and each later group
        // has nine locked IDs (10–18, 19–27, 28–36, 37–45), because every loop's upper bound is
        // exclusive.
        Knifes1 = new List<int>();
        Knifes1.Add(1);
        NoKnifes1 = new List<int>();
        for (int i = 2; i < 10; i++)
        {
            NoKnifes1.Add(i);
        }
        #endregion

        Knifes2 = new List<int>();
        NoKnifes2 = new List<int>();
        for (int i = 10; i < 19; i++)
        {
            NoKnifes2.Add(i);
        }
        Knifes3 = new List<int>();
        NoKnifes3 = new List<int>();
        for (int i = 19; i < 28; i++)
        {
            NoKnifes3.Add(i);
        }
        Knifes4 = new List<int>();
        NoKnifes4 = new List<int>();
        for (int i = 28; i < 37; i++)
        {
            NoKnifes4.Add(i);
        }
        Knifes5 = new List<int>();
        NoKnifes5 = new List<int>();
        for (int i = 37; i < 46; i++)
        {
            NoKnifes5.Add(i);
        }
        #endregion

        #region 竹码杯商品解锁初始化
        #region

        // Bar IDs 100 to 126 are split into three locked groups of nine, and none of them is owned
        // at the start.
        Bar1 = new List<int>();
      
        NoBar1 = new List<int>();
        for (int i = 100; i < 109; i++)
        {
            NoBar1.Add(i);
        }
        #endregion

        Bar2 = new List<int>();

        NoBar2 = new List<int>();
        for (int i = 109; i < 118; i++)
        {
            NoBar2.Add(i);
        }

        Bar3 = new List<int>();

        NoBar3 = new List<int>();
        for (int i = 118; i < 127; i++)
        {
            NoBar3.Add(i);
        }
        #endregion

        #region 食物解锁初始化
        // Food group 1 owns 200–202 and has 203–208 locked; groups 2 and 3 lock nine IDs each
        // (209–217, 218–226), group 4 locks six (227–232), and group 5 starts empty.
        Food1 = new List<int>();
        for (int i = 200; i < 203; i++)
        {
            Food1.Add(i);
        }

        NoFood1 = new List<int>();
        for (int i = 203; i < 209; i++)
        {
            NoFood1.Add(i);
        }

        Food2 = new List<int>();

        NoFood2 = new List<int>();

        for (int i = 209; i < 218; i++)
        {
            NoFood2.Add(i);
        }
        Food3 = new List<int>();

        NoFood3 = new List<int>();

        for (int i = 218; i < 227; i++)
        {
            NoFood3.Add(i);
        }

        Food4 = new List<int>();

        NoFood4 = new List<int>();

        for (int i = 227; i < 233;i++)
        {
            NoFood4.Add(i);
        }
        Food5 = new List<int>();
 
        NoFood5 = new List<int>();

        #endregion

        #region 背景
        Scenes = new List<int>();
        Scenes.Add(300);
        NoScenes = new List<int>();
        // Group 1 holds the owned scene too, so RefreshScenes keeps it.
        Scenes1 = new List<int>(Scenes);
        // Every locked-scene list starts empty, so there is no scene waiting to be unlocked.
        NoScenes1 = new List<int>();
        Scenes2 = new List<int>();
        NoScenes2 = new List<int>();
        #endregion

        // Only the food totals are built here, which sets ToUnlockFood to 203; Knifes, NoKnifes,
        // Bar and NoBar stay null until RefreshKnifes, RefreshBars or Refresh runs.
        RefreshFood();
    }
}
#endregion
