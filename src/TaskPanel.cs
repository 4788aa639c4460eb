/*
 * Keeps a list of tasks and their progress, saved through AssetsManager, and shows them as pooled
 * TaskTool views. Init either draws three tasks with distinct ids or loads the saved list, and
 * Start builds the views from it. Game-over and level-finished events add progress by task id and
 * save. Claiming a task's reward pays its coins, swaps in a new task with a distinct id and
 * retargets the matching view. A separate counter in PlayerData lights trophies until it reaches
 * 7, when the award button replaces the schedule.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Lean.Pool;

public class TaskPanel : BaseUI
{
    private Button ReturnBtn;
    //完成的任务奖杯
    public Accomplish[] accomplishes;
    //任务面板
    private List<TaskTool> TasksPre = new List<TaskTool>();
    //当前进度
    private List<TaskData> tds ;
    //任务进度
    private GameObject Schedule;
    //任务完成按钮
    private Button AwarkBtn;
    /// <summary>
    /// Parent for the three TaskTool views spawned in InitTask.
    /// </summary>
    public Transform TaskCon;

    /// <summary>
    /// Claimed coins fly to this transform's world position through DOMove.
    /// </summary>
    public Transform CoinMoveToNode;



    //任务面板动画
    private Sequence mScoreSequence;
    //初始化动画（目前没用动画）
    private void InitTween()
    {
        // SetAutoKill(false) keeps the sequence from being killed when it completes.
        mScoreSequence = DOTween.Sequence();
        mScoreSequence.SetAutoKill(false);
    }
    /// <summary>
    /// Spawns eight pooled coins under tf and scatters them to random local points within 200 units
    /// in 0.3 s. After 800 ms it moves them to CoinMoveToNode's world position in 0.6 s and
    /// despawns each coin when that move ends. Coins is a local list, so overlapping claims each
    /// animate their own set.
    /// </summary>
    public void InitCoin(Transform tf)
    {
        List<GameObject> Coins = new List<GameObject>();
        MonoSingleton<AudioSvc>.Instance.PlayUIAudio(AssetsManager.GetAssets().PsClaim);
        for (int i = 0; i < 8; i++)
        {
            GameObject coin = LeanPool.Spawn(AssetsManager.GetAssets().Coin, tf, false);
            coin.transform.localPosition = new Vector3(0.8f, 0.8f, 0.8f);
            Coins.Add(coin);
        }
        foreach (var coin in Coins)
        {
            Vector3 des = new Vector3(UnityEngine.Random.Range(-200f, 200f), UnityEngine.Random.Range(-200f, 200f), 0);
            coin.transform.DOLocalMove(des,0.3f);
            
        }
        MonoSingleton<TimeSvc>.Instance.AddTimeTask((int tid) =>
        {
            foreach (var coin in Coins)
            {
                coin.transform.DOMove(CoinMoveToNode.position, 0.6f);
                LeanPool.Despawn(coin, 0.6f);
            }
        }, 800, PETimeUnit.Millisecond, 1);
    }
    public override void Init()
    {
        base.Init();



        InitTween();

        // The Return button closes the gold panel, deactivates this panel and plays the click
        // sound.
        ReturnBtn = transform.Find("BG/TitleBG/ReturnBtn").GetComponent<Button>();
        ReturnBtn.onClick.AddListener(() =>
        {
            gameObject.SetActive(false);
            EventCenter.Broadcast(EventDefine.OpenGoldPanel, false);
            MonoSingleton<AudioSvc>.Instance.PlayUIAudio(AssetsManager.GetAssets().PsClick);
        });

        Schedule = transform.Find("BG/Award/Schedule").gameObject;
        AwarkBtn = transform.Find("BG/Award/Awarkbtn").GetComponent<Button>();
        AwarkBtn.onClick.AddListener(OnAwarkBtn);


        // New tasks are drawn only at level 1 with no saved list; otherwise the saved list is
        // loaded. InitTask expects tds to hold at least three entries.
        if (AssetsManager.ReadPlayerData().GameLevel == 1 && !System.IO.File.Exists(Application.persistentDataPath + "/" + "StreamingFile" + "/" + "TaskData.json.txt"))
        {
            //初次进任务界面，初始化随机数据
            tds = new List<TaskData>();
            // The three draws may repeat ids. RandTD redraws repeats until it finds an id not yet
            // in tds, which needs the config list to hold at least three distinct ids.
            List<TaskConfig> taskconfigs = GetTaskConfigList(3);
            for (int i = 0; i < taskconfigs.Count; i++)
            {
                TaskData td = new TaskData(taskconfigs[i].id, taskconfigs[i].TaskTotal, 0, taskconfigs[i].TaskAwark, taskconfigs[i].TaskDetails);
                RandTD(td);
            }
            SaveTaskList(tds);
        }
        else
        {
            tds = GetTaskDatas();
        }
        // Hide(true) runs once, 500 ms after Init, through a one-shot TimeSvc task.
        MonoSingleton<TimeSvc>.Instance.AddTimeTask((int tid) =>
        {
            Hide(true);

        }, 500, PETimeUnit.Millisecond, 1);
    }
    /// <summary>
    /// 若随机到的任务已有，则再次随机
    /// </summary>
    /// <param name="td"></param>
    /// <returns></returns>
    private TaskData RandTD(TaskData td)
    {
        if (!hasAddId(tds, td))
        {
            tds.Add(td);
        }
        else
        {
            TaskConfig taskConfig = GetRandomTaskConfig();
            TaskData td1 = new TaskData(taskConfig.id, taskConfig.TaskTotal, 0, taskConfig.TaskAwark, taskConfig.TaskDetails);
            td = RandTD(td1);
        }
        return td;
    }
    /// <summary>
    /// 是否已有相同任务id
    /// </summary>
    /// <param name="tds"></param>
    /// <param name="td"></param>
    /// <returns></returns>
    private bool hasAddId(List<TaskData> tds, TaskData td)
    {
        for (int i = 0; i < tds.Count; i++)
        {
            if (tds[i].TaskID == td.TaskID)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Task is a count stored in PlayerData. At 7, the award button replaces the schedule and the
    /// count is reset to 0 and saved. Otherwise the first Task trophies are lit, so Task 3 lights
    /// accomplishes 0 to 2, and a count of 6 needs six entries.
    /// </summary>
    public void UpdateTask()
    {
        PlayerData playerData1 = AssetsManager.ReadPlayerData();
        if (playerData1.Task == 7)
        {
            AwarkBtn.gameObject.SetActive(true);
            Schedule.SetActive(false);
            playerData1.Task = 0;
            AssetsManager.SavePlayerData(playerData1);
        }
        else
        {
            for (int i = 0; i < playerData1.Task; i++)
            {
                accomplishes[i].HideAcc(true);
            }
        }
    }
    private void Start()
    {
        InitTask();
    }
    private void InitTask()
    {
       // Builds exactly three views from the first three entries of tds, with progress as
       // CurFinish over TaskTotal, then applies the trophy count and the clamped progress.
       for (int i=0;i<3;i++)
        {
            TaskTool taskTool = LeanPool.Spawn(AssetsManager.GetAssets().Task, TaskCon, false).GetComponent<TaskTool>();
            taskTool.SetTask(tds[i].TaskID, tds[i].TaskDetails, (float)tds[i].CurFinish/tds[i].TaskTotal, tds[i].TaskAward.ToString());
            TasksPre.Add(taskTool);
        }
        UpdateTask();
        UpdateUI();
    }
    /// <summary>
    /// Matches each view to its task by TaskID, so view order need not follow the order of tds.
    /// Progress is clamped at 1: CurFinish 5 with TaskTotal 3 gives 1.67, which is shown as 1.
    /// </summary>
    private void UpdateUI()
    {
        for (int i = 0; i < TasksPre.Count; i++)
        {
            for (int j=0; j<tds.Count;j++)
            {
                if (TasksPre[i].TaskID== tds[j].TaskID)
                {
                    float pro= (float)tds[j].CurFinish / tds[j].TaskTotal;
                    if (pro>1)
                    {
                        pro =  1;
                    }
                    TasksPre[i].SetCurProgress(pro);
                }
            }

        }
    }
    /// <summary>
    /// Paying the award hides all trophies and brings back the schedule. The count itself was
    /// already set to 0 by UpdateTask when it reached 7.
    /// </summary>
    private void OnAwarkBtn()
    {
        InitCoin(transform);
        Schedule.SetActive(true);
        AwarkBtn.gameObject.SetActive(false);
        for (int i = 0; i < accomplishes.Length; i++)
        {
            accomplishes[i].HideAcc(false);
        }
        EventCenter.Broadcast(EventDefine.AddTotalCoin, GameConstant.TaskFinishAwark);
    }
    /// <summary>
    /// Switches between the schedule and the award button; true shows the button.
    /// </summary>
    public void TaskFinish(bool isFinish)
    {

        Schedule.SetActive(!isFinish);
        AwarkBtn.gameObject.SetActive(isFinish);
        
    }

    public override void EventRegister()
    {
        EventCenter.AddListener<bool>(EventDefine.OpenTaskPanel, ShowTaskPanel);
        EventCenter.AddListener<int, int>(EventDefine.GameOverData, StatisticsTaskCutCount);
        EventCenter.AddListener(EventDefine.FinishLevel, StatisticsFinishLevel);
        EventCenter.AddListener<int>(EventDefine.GetTaskAwark, GetTaskAwark);

    }
    private void OnDestroy()
    {
        EventCenter.RemoveListener<bool>(EventDefine.OpenTaskPanel, ShowTaskPanel);
        EventCenter.RemoveListener<int, int>(EventDefine.GameOverData, StatisticsTaskCutCount);
        EventCenter.RemoveListener(EventDefine.FinishLevel, StatisticsFinishLevel);
        EventCenter.RemoveListener<int>(EventDefine.GetTaskAwark, GetTaskAwark);
    }

    /// <summary>
    /// Plays the coin animation and refreshes the trophies first, then pays out, removes the
    /// claimed task and saves. A replacement is drawn through RandTD, which appends it to tds, and
    /// the list is saved again.
    /// </summary>
    private void GetTaskAwark(int taskID)
    {
        InitCoin(transform);
        UpdateTask();
        for (int j = 0; j < tds.Count; j++)
        {
            if (tds[j].TaskID == taskID)
            {
                EventCenter.Broadcast<int>(EventDefine.AddTotalCoin, tds[j].TaskAward);
                tds.RemoveAt(j);
                SaveTaskList(tds);
                break;
            }
        }

        //纠正结果+刷新数据
        TaskConfig taskConfig = GetRandomTaskConfig();
        TaskData taskData = new TaskData(taskConfig.id, taskConfig.TaskTotal, 0, taskConfig.TaskAwark, taskConfig.TaskDetails);
        taskData = RandTD(taskData);
        SaveTaskList(tds);
        for (int i = 0; i < TasksPre.Count; i++)
        {
            if (TasksPre[i].TaskID == taskID)
            {
                // Only the view that showed the claimed id is retargeted, and its progress starts
                // at the new task's CurFinish of 0.
                TasksPre[i].SetTask(taskData.TaskID, taskData.TaskDetails, taskData.CurFinish, taskData.TaskAward.ToString());
                break;
            }
        }



    }
    /// <summary>
    /// Game-over data feeds the task counters: sliceCutted goes to ids 6 to 8 and x5Count goes to
    /// ids 3 to 5.
    /// </summary>
    private void StatisticsTaskCutCount(int sliceCutted, int x5Count)
    {
        SetCurTaskPrs(sliceCutted, x5Count);
        UpdateUI();
    }
    private void StatisticsFinishLevel()
    {
        SetCurTaskPrs();
        UpdateUI();
    }
    /// <summary>
    /// Adds progress by TaskID: ids 0 to 2 gain 1 per call, ids 3 to 5 gain x5, and ids 6 to 8 gain
    /// cutNum. FinishLevel calls with both defaults at 0, so only ids 0 to 2 move, and game-over
    /// calls also add 1 to those ids. Any other id logs an error and gains nothing. The list is
    /// saved after every call.
    /// </summary>
    private void SetCurTaskPrs(int cutNum = 0, int x5 = 0)
    {

        for (int i = 0; i < tds.Count; i++)
        {
            switch (tds[i].TaskID)
            {
                case 0:
                    tds[i].CurFinish += 1;
                    break;
                case 1:
                    tds[i].CurFinish += 1;
                    break;
                case 2:
                    tds[i].CurFinish += 1;
                    break;
                case 3:
                    tds[i].CurFinish += x5;
                    break;
                case 4:
                    tds[i].CurFinish += x5;
                    break;
                case 5:
                    tds[i].CurFinish += x5;
                    break;
                case 6:
                    tds[i].CurFinish += cutNum;
                    break;
                case 7:
                    tds[i].CurFinish += cutNum;
                    break;
                case 8:
                    tds[i].CurFinish += cutNum;
                    break;
                default:
                    Debug.LogError("数据出错！");
                    break;
            }
        }
        SaveTaskList(tds);
    }

    /// <summary>
    /// Plays the check sound and opens the gold panel even when isTrue is false, then refreshes the
    /// trophies and the progress bars.
    /// </summary>
    private void ShowTaskPanel(bool isTrue)
    {
        MonoSingleton<AudioSvc>.Instance.PlayUIAudio(AssetsManager.GetAssets().PsCheck);
        EventCenter.Broadcast(EventDefine.OpenGoldPanel, true);
        Hide(isTrue);
        UpdateTask();
        UpdateUI();
    }

    /// <summary>
    /// 获取所有已开启游戏后随机到的任务
    /// </summary>
    /// <returns></returns>
    private List<TaskData> GetTaskDatas()
    {
        return AssetsManager.GetTaskDatas();
    }
    /// <summary>
    /// 本地保存当前随机任务数据
    /// </summary>
    /// <param name="tasks"></param>
    private void SaveTaskList(List<TaskData> tasks)
    {
        AssetsManager.SaveTaskDatas(tasks);
    }
    /// <summary>
    /// Picks uniformly from the full config list, so repeats are possible.
    /// </summary>
    private TaskConfig GetRandomTaskConfig()
    {
        List<TaskConfig> taskconfigs = AssetsManager.GetTaskList();
        int rand = UnityEngine.Random.Range(0, taskconfigs.Count);
        return taskconfigs[rand];
    }
    private List<TaskConfig> GetTaskConfigList(int count)
    {
        List<TaskConfig> taskconfigs = new List<TaskConfig>();
        for (int i = 0; i < count; i++)
        {
            taskconfigs.Add(GetRandomTaskConfig());
        }
        return taskconfigs;
    }

    /// <summary>
    /// 某一个任务是否已经完成
    /// </summary>
    /// <returns></returns>
    public bool isTaskFinish()
    {
        if (TasksPre.Count>0)
        {
            for (int i = 0; i < TasksPre.Count; i++)
            {
                if (TasksPre[i].isFinishTask)
                    return true;
            }
        }
        
        return false;
    }

}
