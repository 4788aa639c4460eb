/*
 * Spawns the level's row of cuttable foods along negative z. Awake picks the food prefabs: three
 * random shop foods, or the single food290 when GameLevel is a multiple of 5. Start lays down
 * thirteen pieces. Update then spawns the next item whenever the last one lies farther along z
 * from the generator than a precomputed gap. calcNextGenThingInfo chooses that item: a food, a
 * board after every boardGenCountMin to boardGenCountMax foods, and one pillow once
 * levelSliceCount slices are reported through CuttedSlice, which ends generation. FireIt later
 * starts a coroutine that sprays pieces or coins at boilerRoomTarget and broadcasts the end
 * panels.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Generator : MonoBehaviour
{

    /// <summary>
    /// Score is 8 per slice, so the default 200 slices make 1600 when the pillow is queued.
    /// </summary>
    public int levelSliceCount = 200;  // 一个关卡需要被切的片数量
    /// <summary>
    /// Update draws Random.Range(min, max + 1), so with 2 and 7 a board follows 2 to 7 foods,
    /// inclusive.
    /// </summary>
    public int boardGenCountMin = 2;   // 每隔 boardGenCountMin ~ boardGenCountMax 个生成一个砧板
    public int boardGenCountMax = 7;
    public GameObject parent;
    public float maxDis = 10.0f;  // 几个方块之间最大的距离
    public Transform boilerRoomTarget;
    public GameObject[] cutThingsPfb;
    public GameObject[] boardsPfb;  // 可切香蕉的砧板
    public GameObject[] pillowPfbs;  // 枕头生成的预制体

    public float minDis = 0.0f;


    /// <summary>
    /// Describes the next item Update will spawn: which prefab array (type), which prefab in it
    /// (index), and the z gap that must open before spawning (dis).
    /// </summary>
    private struct GenThingInfo
    {
        public int type;    // 0 代表香蕉   1 代表砧板   2 代表枕头
        public int index;       // 从 cutThingsPfb ，boardsPfb ，pillowPfbs 数组中随机一个索引
        public float dis;
    }

    private int curBoardInterval = 0;
    private int curGenCount = 0;
    private int genState = 0; // 0 代表正常生成  1 代表需要生成枕头，并停止下次生成   2 代表已经生成枕头,游戏已经结束


    // 以下为生成物体的参数

    GenThingInfo gi;
    /// <summary>
    /// The most recently spawned item. Update measures the gap from it, so Start must set it before
    /// the first Update.
    /// </summary>
    Transform lastThingTF;
    public int cutSliceCount = 0;

    public GameObject tiaoPrefab;
    public GameObject coinPrefab;

    public LevelData ld;

    private void Awake()
    {
        cutSliceCount = 0;
        LHBaseMgr <LHPoolManager>.GetInstance().Clean();

        GameRoot.Instance.curScore = 0;
        genState = 0;
        List<int> QuchuReptType = GetRandomFoods();
        cutThingsPfb = new GameObject[QuchuReptType.Count];
        for (int i = 0; i < QuchuReptType.Count; i++)
        {
            // The scale is set on the loaded prefab itself, so every object instantiated from it
            // afterwards starts at 0.6.
            cutThingsPfb[i] = Resources.Load<GameObject>("Prefabs/food" + QuchuReptType[i]);
            //剪切预设体大小
            cutThingsPfb[i].transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
        }
        // OnDestroy removes this listener again, so a destroyed generator stops receiving slice
        // events.
        EventCenter.AddListener(EventDefine.CuttedSlice, CuttedSliceCallback);
    }

    /// <summary>
    /// Swaps each position i with a random index drawn from the whole list, in place, using a new
    /// System.Random per call.
    /// </summary>
    public void shuffle<T>(List<T> list)
    {
        int n = list.Count;
        System.Random rd = new System.Random();
        for (var i = 0; i < n; i++)
        {
            var t = rd.Next(n);
            var tmp = list[i];
            list[i] = list[t];
            list[t] = tmp;
        }
    }

    bool isTaoJinRe()
    {
        // With TaoJinReZhouQi = 5, levels 5, 10, 15 and so on are gold-rush levels.
        return (AssetsManager.ReadPlayerData().GameLevel % GameConstant.TaoJinReZhouQi == 0);
    }

    List<int> GetRandomFoods()
    {
        if(isTaoJinRe()){
            // Gold-rush levels broadcast TaoJinRe and use only Prefabs/food290.
            EventCenter.Broadcast(EventDefine.TaoJinRe);
            List<int> res3 = new List<int>();
            res3.Add(290);
            return res3;
        }
        List<int> Food = AssetsManager.ReadShopData().Food;//1.这里测试获得食物列表
        List<int> dst = new List<int>();
        //2.这里重新设置成食物的种类
        foreach (int i in Food)
        {
            dst.Add(i);
        }
        // After shuffling, the first three foods become the level's foods. The shop's Food list
        // must hold at least three entries, or dst[i] throws.
        shuffle(dst);
        List<int> res = new List<int>();
        for (int i = 0; i < 3; i++)
        {
            res.Add(dst[i]);
        }
        return res;
    }

    private void OnDestroy()
    {
        EventCenter.RemoveListener(EventDefine.CuttedSlice, CuttedSliceCallback);
    }

    void CuttedSliceCallback()
    {
        cutSliceCount++;

        // The score is recomputed from the count instead of accumulated: 25 slices give 200.
        GameRoot.Instance.curScore = 8 * cutSliceCount;

        // The equality test moves genState to 1 exactly once. The pillow is not chosen here; the
        // next calcNextGenThingInfo call, made after the pending item spawns, sees state 1.
        if (cutSliceCount == levelSliceCount && genState == 0)
        {
            genState = 1;
        }

        // Clamped so slices beyond the goal still report 1. For example, 100 of 200 reports 0.5.
        float progress = Mathf.Clamp01((float)cutSliceCount / levelSliceCount);

        //这是切的百分比
        EventCenter.Broadcast<float>(EventDefine.CutProgress, progress);
        EventCenter.Broadcast<int>(EventDefine.UpdateScore, GameRoot.Instance.curScore);
    }

    void Start()
    {
        curGenCount = 0;
        curBoardInterval = 0;

        float smx = transform.position.z;

        GameObject first = Instantiate<GameObject>(cutThingsPfb[Random.Range(0, cutThingsPfb.Length)]);
        Transform lastTF = lastThingTF = first.transform;

        first.transform.position = new Vector3(0, 0, smx);
        first.transform.SetParent(parent.transform);

        curGenCount++;

        curBoardInterval = Random.Range(boardGenCountMin, boardGenCountMax + 1);
        // Twelve more pieces join the first, and each counts in curGenCount. With the default 2 to
        // 7 interval, the count of 13 already reaches it, so the first item Update spawns is a
        // board.
        for (int i = 0; i < 12; i++)
        {
            GameObject next = Instantiate<GameObject>(cutThingsPfb[Random.Range(0, cutThingsPfb.Length)]);
            // Each piece goes behind the previous one: the previous z, minus a random gap between
            // minDis and maxDis, minus both half-depths. For example, previous z 0, gap 3 and
            // half-depths 0.5 and 0.4 give z -3.9.
            next.transform.position = new Vector3(0, 0, lastTF.position.z - Random.Range(minDis, maxDis) - lastTF.GetComponent<MeshRenderer>().bounds.extents.z - next.GetComponent<MeshRenderer>().bounds.extents.z);
            next.transform.SetParent(parent.transform);
            lastTF = next.transform;

            curGenCount++;

        }

        gi = new GenThingInfo();
        // The gap is measured from lastThingTF, which at this point still refers to the first
        // piece placed in Start.
        calcNextGenThingInfo();
    }
    /// <summary>
    /// 0 sprays slice children copied from the food prefabs, 1 sprays coloured strips, and any
    /// other value does nothing.
    /// </summary>
    public void FireIt(int typeFire)
    {
        if (typeFire == 0)
        {
            StartCoroutine(genBoilerRoomThings());
        }
        else if (typeFire == 1)
        {
            StartCoroutine(genBoilerRoomThings1());
        }
    }
    IEnumerator genBoilerRoomThings1()
    {
        WaitForSeconds wait = new WaitForSeconds(0.02f);
        List<string> cutName = new List<string>();//存取当前生成的食物名称
        foreach (GameObject i in cutThingsPfb)
        {
            cutName.Add(i.name + "(Clone)");
        }
        bool isTao = isTaoJinRe();
        // Gold rush runs 100 rounds, otherwise 40. Each round spawns one object per food prefab,
        // 0.02 s apart, so 40 rounds of 3 foods take about 2.4 s.
        int LoopTime = isTao ? 100 : 40;
        for (int j = 0; j < LoopTime; j++)
        {
            for (int i = 0; i < cutThingsPfb.Length; i++)
            {
                // Gold rush sprays coins. Otherwise it sprays strips tinted with the colour
                // matched to each food's clone name.
                GameObject newthing = GameObject.Instantiate(isTao ? coinPrefab : tiaoPrefab);
                if (!isTao)
                {
                    // Utils.particle_color is looked up by the "(Clone)" names built above.
                    newthing.GetComponentInChildren<MeshRenderer>().material.color = Utils.particle_color[cutName[i]];
                }
                newthing.GetComponent<Transform>().position = new Vector3(boilerRoomTarget.position.x + Random.Range(-4f, 4f), boilerRoomTarget.position.y, boilerRoomTarget.position.z);
                newthing.GetComponent<Transform>().forward = Random.insideUnitSphere;
                yield return wait;
            }
            if (j == 10)//必须是固定的时间，不能是2s，不然会有淘金的问题
            {
                // The end panels open only once, when round 10 finishes, while spawning continues
                // through the remaining rounds.
                EventCenter.Broadcast<bool>(EventDefine.OpenGoldPanel, true);
                EventCenter.Broadcast<bool>(EventDefine.OpenGameingPanel, false);
                if (isTao)
                {
                    EventCenter.Broadcast(EventDefine.OpenGoldRushPanel);
                }
                else
                {
                    //如果没到5关，还要进行概率判断：如果不是，那就直接胜利；如果是，就胜利然后开箱
                    if (GetRange(30))
                    {
                        EventCenter.Broadcast(EventDefine.OpenChestPanel);
                    }
                    else
                    {
                        EventCenter.Broadcast<bool>(EventDefine.OpenSuccPanel, true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// True when a draw from 0 to 99 falls below number, so number acts as a percentage: 30 gives a
    /// chest 30% of the time.
    /// </summary>
    bool GetRange(int number)//随机开宝箱
    {
        int ran = UnityEngine.Random.Range(0, 100);
        if (ran < number) return true;
        else return false;
    }

    IEnumerator genBoilerRoomThings()
    {
        WaitForSeconds wait = new WaitForSeconds(0.02f);
        bool isTao = isTaoJinRe();
        // This variant runs 20 normal rounds instead of the strip variant's 40.
        int LoopTime = isTao ? 100 : 20;
        for (int j = 0; j < LoopTime; j++)
        {
            for (int i = 0; i < cutThingsPfb.Length; i++)
            {
                Transform tf = cutThingsPfb[i].transform;
                // Normal levels copy a random child mesh of the food prefab; gold rush copies the
                // coin.
                Transform newthing = GameObject.Instantiate(isTao? coinPrefab.transform: tf.GetChild(Random.Range(0, tf.childCount)), boilerRoomTarget.position, Quaternion.identity);
                if (!isTao)
                {
                    // Copied slices get a convex collider, the slices tag and a non-kinematic
                    // Rigidbody, so physics makes them fall.
                    newthing.gameObject.AddComponent<MeshCollider>().convex = true;
                    newthing.gameObject.tag = "slices";
                    newthing.gameObject.AddComponent<Rigidbody>().isKinematic = false;
                }

                newthing.position = new Vector3(boilerRoomTarget.position.x + Random.Range(-4f, 4f), boilerRoomTarget.position.y, boilerRoomTarget.position.z);
                yield return wait;
            }
            if (j == 10)//必须是固定的时间，不能是2s，不然会有淘金的问题
            {
                EventCenter.Broadcast<bool>(EventDefine.OpenGoldPanel, true);
                EventCenter.Broadcast<bool>(EventDefine.OpenGameingPanel, false);
                if (isTao)
                {
                    EventCenter.Broadcast(EventDefine.OpenGoldRushPanel);
                }
                else
                {
                    //如果没到5关，还要进行概率判断：如果不是，那就直接胜利；如果是，就胜利然后开箱
                    if (GetRange(30))
                    {
                        EventCenter.Broadcast(EventDefine.OpenChestPanel);
                    }
                    else
                    {
                        EventCenter.Broadcast<bool>(EventDefine.OpenSuccPanel, true);
                    }
                }
            }
        }
    }

    void calcNextGenThingInfo()
    {
        // Returns early in state 2 and leaves gi unchanged, so nothing more spawns.
        if (genState == 2)
        {
            return;
        }
        float curExtentsZ = 0;
        if (genState == 0)
        {
            // A board is due once curGenCount reaches the interval drawn when the previous board
            // spawned.
            if (curGenCount >= curBoardInterval)
            {
                gi.type = 1;
                // Picks board 1 about 30% of the time and board 0 otherwise, so boardsPfb needs at
                // least two entries.
                gi.index = UnityEngine.Random.Range(0, 1f) > 0.7 ? 1 : 0;
                //底盘大小不统一，导致后面的高度无法调整
                curExtentsZ = boardsPfb[gi.index].GetComponent<MeshRenderer>().bounds.extents.z;
            }
            else
            {
                gi.type = 0;
                gi.index = Random.Range(0, cutThingsPfb.Length);
                curExtentsZ = cutThingsPfb[gi.index].GetComponent<MeshRenderer>().bounds.extents.z;
            }
        }
        else if (genState == 1)
        {
            gi.type = 2;
            gi.index = 0;   // 当前目前只支持生成一个枕头
            // The pillow's depth comes from its BoxCollider plus 20 extra units, so it appears
            // well behind the last item.
            curExtentsZ = pillowPfbs[gi.index].GetComponent<BoxCollider>().bounds.extents.z + 20;

        }
        else
        {
            Debug.LogError("不存在这种情况");
        }


        float disSizeMin = Random.Range(minDis, maxDis);

        // Gap = the last item's half-depth + random spacing + the next item's half-depth. For
        // example, 0.5 + 4 + 0.5 = 5.
        gi.dis = lastThingTF.GetComponent<MeshRenderer>().bounds.extents.z + disSizeMin + curExtentsZ;
    }

    void Update()
    {
        // New items spawn at the generator's own z, so this check waits until the last item is
        // more than gi.dis away from it.
        if (genState != 2 && Mathf.Abs(lastThingTF.position.z - transform.position.z) > gi.dis)
        {
            GameObject go;
            if (gi.type == 0)
            {
                go = GameObject.Instantiate<GameObject>(cutThingsPfb[gi.index]);
                curGenCount++;
            }
            else if (gi.type == 1)
            {
                // Spawning a board resets the food count and draws the next interval.
                curGenCount = 0;
                curBoardInterval = Random.Range(boardGenCountMin, boardGenCountMax + 1);
                go = GameObject.Instantiate<GameObject>(boardsPfb[gi.index]);
            }
            else if (gi.type == 2)   // 枕头
            {

                // Setting state 2 here makes the calcNextGenThingInfo call below return at once
                // and stops this block for good.
                genState = 2;
                go = GameObject.Instantiate<GameObject>(pillowPfbs[gi.index]);
            }
            else
            {
                throw new System.Exception("仅支持 0 1 2 类型");
            }

            lastThingTF = go.transform;
            go.transform.position = new Vector3(0, 0, transform.position.z);
            go.transform.SetParent(parent.transform);
            calcNextGenThingInfo();
        }
    }
}
