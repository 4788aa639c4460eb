/*
 * Drives one task row. Awake finds its child UI and wires the award button. SetTask fills in the
 * text and progress, and SetCurProgress swaps the bar for the award button when progress reaches
 * 1. Clicking the award adds to the saved player Task count, shows the bar again and broadcasts
 * GetTaskAwark with this TaskID. InitCoin plays a coin burst in which eight pooled coins scatter,
 * then fly off and are despawned after 800 ms.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine.UI;

public class TaskTool : MonoBehaviour
{
    private Text TaskDetails;
    private Image CurProgress;
    private Text TaskAward;
    private Button Awarkbtn;
    private GameObject TaskProgress;
    private Sequence mScoreSequence;
    private List<GameObject> Coins = new List<GameObject>();
    public int TaskID { get; set; }

    public bool isFinishTask { get; set; }

    private void InitTween()
    {

        mScoreSequence = DOTween.Sequence();
        // Auto-kill is turned off so the sequence survives completing and can be reused.
        mScoreSequence.SetAutoKill(false);

    }
    /// <summary>
    /// 初始化点击的相机奖励
    /// </summary>
    public void InitCoin(Transform tf)
    {
        Coins.Clear();
        for (int i = 0; i < 8; i++)
        {
            GameObject go = Lean.Pool.LeanPool.Spawn(AssetsManager.GetAssets().Coin, tf);
            // Every coin starts at the same local point until MoveCoin scatters it.
            go.transform.localPosition = new Vector3(0.8f, 0.8f, 0.8f);
            Coins.Add(go);
        }
        MoveCoin();
    }

    /// <summary>
    /// 朝向随机的位置移动
    /// </summary>
    private void MoveCoin()
    {
        foreach (GameObject go in Coins)
        {
            // Each target is a local offset of up to 100 units on x and y from the parent passed
            // to InitCoin.
            Vector3 V = new Vector3(Random.Range(-100f, 100f), Random.Range(-100f, 100f), 0);
            go.transform.DOLocalMove(V, 0.3f);
        }
        
            // After 800 ms, when the 0.3 s scatter has long finished, the coins fly off.
            // MoveDes receives a copy of this batch, so a later InitCoin can't swap it out.
            List<GameObject> batch = new List<GameObject>(Coins);
            MonoSingleton<TimeSvc>.Instance.AddTimeTask((tid) =>
            {
                MoveDes(batch);

            }, 800, PETimeUnit.Millisecond, 1);


      
    }

    /// <summary>
    /// 将小球移动到特定地点并回收
    /// </summary>
    private void MoveDes(List<GameObject> Coins)
    {
        MonoSingleton<AudioSvc>.Instance.PlayUIAudio(AssetsManager.GetAssets().PsRecycle);
        foreach (GameObject go in Coins)
        {
            // Moves toward the world point (500, 500, 0) while LeanPool despawns the coin after
            // the same 0.6 seconds.
            go.transform.DOMove(new Vector3(500, 500), 0.6f);
            Lean.Pool.LeanPool.Despawn(go, 0.6f);
        }

        MonoSingleton<TimeSvc>.Instance.AddTimeTask((tid) =>
        {
            
        }, 1000, PETimeUnit.Millisecond, 1);
    }


    private void Awake()
    {
        TaskDetails = transform.Find("TaskDetails").GetComponent<Text>();
        CurProgress = transform.Find("TaskProgress/CurProgress").GetComponent<Image>();
        TaskAward = transform.Find("TaskAward").GetComponent<Text>();
        Awarkbtn = transform.Find("Awarkbtn").GetComponent<Button>();
        TaskProgress = transform.Find("TaskProgress").gameObject;

        Awarkbtn.onClick.AddListener(OnAwarkBtn);

        InitTween();
    }

    /// <summary>
    /// Passing true shows the progress bar and hides the award button; passing false does the
    /// reverse.
    /// </summary>
    private void HideBtn(bool isHide)
    {
        TaskProgress.SetActive(isHide);
        Awarkbtn.gameObject.SetActive(!isHide);
    }





    /// <summary>
    /// 点击领取奖励的按钮
    /// </summary>
    private void OnAwarkBtn()
    {
        MyAdvertisementManager.Log("lordetec--TaskTool--OnAwardBtn点击任务领取按钮");
        MyAdvertisementManager.OnShowInnerAds(5);
        PlayerData player = MonoSingleton<GameRoot>.Instance.GetPlayerData();
        // The count is raised on the GameRoot player data and saved before the broadcast goes out.
        player.Task++;

        isFinishTask = false;
        AssetsManager.SavePlayerData(player);
        HideBtn(true);


        EventCenter.Broadcast(EventDefine.GetTaskAwark, TaskID);

    }
    /// <summary>
    /// 初始化任务
    /// </summary>
    /// <param name="taskID">任务ID</param>
    /// <param name="details">任务描述</param>
    /// <param name="progress">当前进度</param>
    /// <param name="award">任务奖励</param>
    public void SetTask(int taskID, string details, float progress, string award)
    {
        TaskID = taskID;
        TaskDetails.text = details;
        CurProgress.fillAmount = progress;
        TaskAward.text = award;
        isFinishTask = false;
    }

    /// <summary>
    /// 设置当前任务进度
    /// </summary>
    /// <param name="progress"></param>
    public void SetCurProgress(float progress)
    {
        CurProgress.fillAmount = progress;
        // Only exactly 1 finishes the task: 3 of 3 gives 1, but 2 of 3, about 0.667, just fills
        // the bar partway.
        if (progress == 1)
        {
            isFinishTask = true;
            HideBtn(false);
        }
    }
}
