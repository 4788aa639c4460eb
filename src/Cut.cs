/*
 * Drives the knife in a slicing game. Mouse input arms a trigger collider and the press animation.
 * Trigger hits on slices, normal boards or metal boards then change a combo score, spawn pooled
 * particles and broadcast game events. The combo decays every physics step, is clamped, and is
 * mapped to one of five levels. That level sets the knife animation speed, the board speed through
 * Movement and the UI progress, and public methods play level-dependent sounds, vibration and the
 * win sequence.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class Cut : MonoBehaviour
{
    // 存放每种combo级别对应的动画播放速度以及木板移动速度
    public struct aniSpeed_genSpeed
    {
        public float aniSpeed;
        public float boardSpeed;
    }
    // 存放每种水果颜色特效(此功能已保存，新需求中未使用)
    public struct sliceEffectData {
        public Color color;
    }
    /// <summary>
    /// Keyed by combo level 0–4 from comboToLevel; static, so it is shared by every Cut and is
    /// cleared and refilled in Start.
    /// </summary>
    public static Dictionary<int, aniSpeed_genSpeed> combo_aniSpeed_genSpeed =
        new Dictionary<int, aniSpeed_genSpeed>();
    public static Dictionary<string, sliceEffectData> sliceEffectTable =
        new Dictionary<string, sliceEffectData>();


    // 刀的动画Animator
    private Animator animator;
    // 刀的碰撞组件
    private BoxCollider m_collider;
    // 木板(包括两大板块,平板与桌面板块人的运动类)
    public Movement movement;
    // 当前连击值
    public int combo;
    /// <summary>
    /// Spawn point for slice particles; groundTf becomes their parent.
    /// </summary>
    public Transform effPos;
    public Transform groundTf;
    // 进入3D层特效结束后再判断按下移动，避免移动的时候，刀切到水果
    public bool isStart;
    /// <summary>
    /// Maximum combo, computed in Start as the top threshold plus the last threshold gap: 6000 +
    /// (6000 − 4500) = 7500.
    /// </summary>
    private int realComboTotal;
    private EffMgr effMgr;

    // 增加的连击值
    private int comboAdd = 80;
    // 一次切到铁板后减少的连击值
    private int comboBoardSub = 2000;
    // 干扰连击,随时间减少的连击值
    private int comboUpdateSub = 10;
    // 已经切到的水果总数
    private int sliceCutted;
    /// <summary>
    /// Set to 1 once the combo reaches level 4, and reported with sliceCutted in GameOverData.
    /// </summary>
    private int x5Count;

    // 5个连击级别的阈值
    private int[] comboLevels = new int[] { 0, 1500, 3000, 4500, 6000 };
    // 当前连击级别，用于播放不同声音
    private int level;
    // 刀的类型 0为切、1为磨
    private int knifeType;
    /// <summary>
    /// The static tables are cleared before refilling because they outlive this component and
    /// Dictionary.Add throws on a duplicate key; m_collider must be fetched before ChangeKnife,
    /// which edits its center.
    /// </summary>
    private void Start()
    {
        // 清空静态表
        isStart = false;
        combo_aniSpeed_genSpeed.Clear();
        sliceEffectTable.Clear();
        initComboTable();
        initSliceEffectTable();

        animator = GetComponent<Animator>();
        m_collider = GetComponent<BoxCollider>();
        m_collider.enabled = false;

        combo = 0;
        realComboTotal = comboLevels[comboLevels.Length - 1] +
            comboLevels[comboLevels.Length - 1] - comboLevels[comboLevels.Length - 2];

        // Needs a scene object named Eff that carries EffMgr; if it is absent, Find returns null
        // and this line throws.
        effMgr = GameObject.Find("Eff").GetComponent<EffMgr>();
        ChangeKnife();
        // Subscribed here and removed in OnDestroy, so a destroyed knife stops receiving
        // ChangeKnife.
        EventCenter.AddListener(EventDefine.ChangeKnife, ChangeKnife);
    }
    private void OnDestroy()
    {
        EventCenter.RemoveListener(EventDefine.ChangeKnife, ChangeKnife);
    }



    // 换刀
    public void ChangeKnife()
    {
        // 清空当前刀上的模型
        int childCount = transform.childCount;
        // childCount is read once; Destroy is deferred to the end of the frame, so the old model
        // still exists while the new one is instantiated.
        for (int i = 0; i < childCount; i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
        // 获取当前刀的名字,加载刀的模型
        string knifeName = MonoSingleton<GameRoot>.Instance.GetPlayerData().Knife;
        // The knife name from index 5 on must parse as an integer, or Convert throws; integer
        // division by 100 gives the type, e.g. 101 gives 1 (grate) and 5 gives 0 (cut).
        knifeType = System.Convert.ToInt32(knifeName.Substring(5)) / 100;
        GameObject knifeObj = Resources.Load<GameObject>("Knifes/" + knifeName);
        Instantiate(knifeObj, transform, false);
        // 改变切片的碰撞中心点
        Vector3 center = m_collider.center;
        center.z = 0;
        m_collider.center = center;
    }

    /// <summary>
    /// 初始化水果种类与水果颜色的关联表
    /// </summary>
    private void initSliceEffectTable()
    {
        sliceEffectTable.Add("icecream", new sliceEffectData() { color = Color.red });
        sliceEffectTable.Add("cupcake", new sliceEffectData() { color = Color.yellow });
    }

    /// <summary>
    /// 初始化连击整数值对应的动画播放的速度
    /// </summary>
    private void initComboTable()
    {
        combo_aniSpeed_genSpeed.Add(0, new aniSpeed_genSpeed() { aniSpeed = 1.0f, boardSpeed = -20 });
        combo_aniSpeed_genSpeed.Add(1, new aniSpeed_genSpeed() { aniSpeed = 1.4f, boardSpeed = -23 });
        combo_aniSpeed_genSpeed.Add(2, new aniSpeed_genSpeed() { aniSpeed = 1.8f, boardSpeed = -26 });
        combo_aniSpeed_genSpeed.Add(3, new aniSpeed_genSpeed() { aniSpeed = 2f, boardSpeed = -29 });
        combo_aniSpeed_genSpeed.Add(4, new aniSpeed_genSpeed() { aniSpeed = 2.2f, boardSpeed = -32 });
    }

    /// <summary>
    /// 鼠标停留在按钮区域时,使刀的碰撞不生效
    /// </summary>
    /// <param name="mousePosition"></param>
    /// <returns></returns>
    bool IsPointerOverGameObject(Vector2 mousePosition)
    {
        // Any UI raycast hit counts, not only buttons, so pressing over any raycast-target UI
        // element keeps the knife idle.
        PointerEventData eventData = new PointerEventData(EventSystem.current);
        eventData.position = mousePosition;
        List<RaycastResult> raycastResults = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventData, raycastResults);
        // raycastResults为0表示没有碰撞到按钮
        return raycastResults.Count > 0;
    }

    private void Update()
    {
        // While the button is held off the UI, the first press broadcasts GameStart once; the
        // collider and press animation are armed unless a normal-board hit is still being shown.
        if (Input.GetMouseButton(0))
        {
            if (!IsPointerOverGameObject(Input.mousePosition))
            {
                if (!isStart)
                {
                    isStart = true;
                    EventCenter.Broadcast(EventDefine.GameStart);
                }
                // isCutNormalBoard is set on a normal_board hit and cleared by ShakeOver, so
                // holding the button cannot re-arm the collider before then.
                if (!animator.GetBool("isCutNormalBoard"))
                {
                    m_collider.enabled = true;
                    animator.SetBool("isPress", true);
                    animator.SetInteger("knifeType", knifeType);
                }
            }
        }
        else
        {
            // Releasing disarms the collider, so slices are only cut while the button is held.
            m_collider.enabled = false;
            animator.SetBool("isPress", false);
        }
    }

    private void FixedUpdate()
    {
        // Decay of 10 per physics step; the +80 from one slice is used up after 8 steps.
        changeCombo(-comboUpdateSub);
    }

    /// <summary>
    /// 切中collider进入后
    /// </summary>
    /// <param name="other"></param>
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "slices")
        {
            // isCutted prevents the same slice from being scored twice if its collider enters
            // again.
            if (!other.gameObject.GetComponent<Slice>().isCutted)
            {
                other.gameObject.GetComponent<Slice>().isCutted = true;

                if (knifeType == 0)
                {
                    other.gameObject.GetComponent<Rigidbody>().isKinematic = false;
                    // Sideways push of 300–600 in a direction picked 50/50, plus a fixed 100 up
                    // and −500 on z, applied at the world origin.
                    float randomX = UnityEngine.Random.Range(300.0f, 600.0f);
                    other.gameObject.GetComponent<Rigidbody>().AddForceAtPosition(new Vector3(UnityEngine.Random.Range(0.0f, 1.0f) > 0.5 ?
                        randomX : -randomX, 100f, -500f), new Vector3(0, 0, 0));
                }
                else if (knifeType == 1)
                {
                    //elc 瞬间磨没
                    other.transform.parent.GetComponent<InitCuttable>().SubChild(other.transform.gameObject);
                }
                else
                {
                    // Any knife type other than 0 or 1, such as a parsed suffix of 200 or more,
                    // throws here.
                    throw new System.Exception("目前没有此类型");
                }

                sliceCutted++;
                changeCombo(comboAdd);

                // The splat effect comes from the pool and is tinted with the color
                // Utils.particle_color holds for the slice's parent name; it is restarted with
                // Simulate(0) and Play, then pushed back to the pool after one second.
                GameObject p = LHBaseMgr<LHPoolManager>.GetInstance().GetObject("Prefabs/GreenBloodSplatWide");
                p.transform.rotation = Quaternion.identity;
                p.transform.position = effPos.position;
                p.transform.parent = groundTf;
                ParticleSystem ps = p.GetComponent<ParticleSystem>();

                ParticleSystem.MainModule psmain = ps.main;
                Color targetcolor = Color.black;
                Utils.particle_color.TryGetValue(other.transform.parent.name, out targetcolor);
                psmain.startColor = targetcolor;

                ps.Simulate(0);
                ps.Play();
                MonoSingleton<TimeSvc>.Instance.AddTimeTask((int tid) =>
                {
                    LHBaseMgr<LHPoolManager>.GetInstance().PushObject(ps.gameObject.name, ps.gameObject);
                }, 1.0f, PETimeUnit.Second, 1);


                if (knifeType == 1)
                {
                    // Grating also spawns a second pooled effect, whose material color uses the
                    // same parent-name lookup.
                    GameObject p2 = LHBaseMgr<LHPoolManager>.GetInstance().GetObject("Prefabs/GrateParticleSystem");
                    p2.transform.position = effPos.position;
                    p2.transform.parent = groundTf;
                    ParticleSystem ps2 = p2.GetComponent<ParticleSystem>();

                    Color targetcolor2 = Color.black;
                    Utils.particle_color.TryGetValue(other.transform.parent.name, out targetcolor2);
                    ps2.gameObject.GetComponent<ParticleSystemRenderer>().material.SetColor("_Color", targetcolor2);

                    ps2.Simulate(0);
                    ps2.Play();
                    MonoSingleton<TimeSvc>.Instance.AddTimeTask((int tid) =>
                    {
                        LHBaseMgr<LHPoolManager>.GetInstance().PushObject(ps2.gameObject.name, ps2.gameObject);
                    }, 1.0f, PETimeUnit.Second, 1);
                }

                // Sent once per newly cut slice, after the combo has been raised.
                EventCenter.Broadcast(EventDefine.CuttedSlice);
            }
        }
        // 与铁板碰撞，打开失败UI界面
        else if (other.tag == "metal_board")
        {
            // A metal hit ends the run: board movement stops, the counts are sent before the lose
            // panel opens, pooled objects are cleaned and the collider is disarmed.
            movement.Pause();
            EventCenter.Broadcast<int,int>(EventDefine.GameOverData, sliceCutted, x5Count);
            EventCenter.Broadcast<bool>(EventDefine.OpenShowLosePanel, true);
            EventCenter.Broadcast<bool>(EventDefine.OpenGameingPanel, false);
            LHBaseMgr<LHPoolManager>.GetInstance().Clean();
            animator.SetTrigger("fail");
            m_collider.enabled = false;
        }
        // 与小惩罚的木板碰心，并扣连击值
        else if (other.tag == "normal_board")
        {
            // Penalty example: a combo of 7500 drops to 5500, moving from level 4 to level 3; the
            // flag set below blocks re-arming until ShakeOver.
            changeCombo(-comboBoardSub);
            m_collider.enabled = false;
            animator.SetBool("isCutNormalBoard", true);
        }
    }

    /// <summary>
    /// 当前连击值转为几级
    /// </summary>
    /// <returns></returns>
    public int comboToLevel()
    {
        // Scans thresholds from the top and returns the first one strictly exceeded: 3000 gives 1,
        // 3001 gives 2, and 0 reaches the fallback and gives 0.
        for (int i = comboLevels.Length - 1; i >= 0; i--)
        {
            if (combo > comboLevels[i])
            {
                return i;
            }
        }
        return 0;
    }

    /// <summary>
    /// 按下增加连击值，时间增加扣除连击值
    /// </summary>
    /// <param name="count"></param>
    public void changeCombo(int count)
    {
        // The combo is clamped to 0..realComboTotal (7500) before the level is derived, so decay
        // never goes negative.
        combo += count;
        // 以下逻辑为 限定combo最小，最大值
        if (combo < 0)
        {
            combo = 0;
        }
        if (combo > realComboTotal)
        {
            combo = realComboTotal;
        }
        // combo转换为几级
        level = comboToLevel();
        if (level == 4)
        {
            x5Count = 1;
        }

        // 播放刀的动画速度，与既定速度值相关
        if (animator.GetCurrentAnimatorStateInfo(0).IsName("Knife_cutting") || animator.GetCurrentAnimatorStateInfo(0).IsName("Knife_grating"))
        {
            // Animator speed follows the level only in the cutting or grating states; every other
            // state plays at 1.
            animator.speed = combo_aniSpeed_genSpeed[level].aniSpeed;
        }
        else
        {
            animator.speed = 1.0f;
        }
        // 木板速度与既定速度相关
        movement.SetSpeed(combo_aniSpeed_genSpeed[level].boardSpeed);
        // 重设combo的ui
        float realV = Mathf.Clamp01((float)combo / realComboTotal);
        // The UI gets the level and the fill fraction, e.g. a combo of 3750 gives 3750 / 7500 =
        // 0.5.
        EventCenter.Broadcast<int, float>(EventDefine.ComboProgress, level, realV);
    }

    public void ShakeOver()
    {
        // Clears the normal-board flag, so Update can re-arm the collider on the next held press.
        animator.SetBool("isCutNormalBoard", false);
    }
    public void Win()
    {
        print("lordetec--切水果--胜利~~~");
        // The gameplay panel is closed and the final counts are sent before the win trigger fires.
        EventCenter.Broadcast<bool>(EventDefine.OpenGameingPanel, false);
        EventCenter.Broadcast<int, int>(EventDefine.GameOverData,sliceCutted,x5Count);
        animator.SetTrigger("win");
        //角色吃薯片镜头
        MonoSingleton<AudioSvc>.Instance.PlayGameAudio(AssetsManager.GetAssets().PsFinish);
    }
    public void WinParticleFunc()
    {
        effMgr.PlayWinPS();
    }
    public void PlayDiBanSound()
    {
        // The chop clip follows the level stored by the last changeCombo, which FixedUpdate
        // refreshes every step.
        if(level==0)
            MonoSingleton<AudioSvc>.Instance.PlayGameAudio(AssetsManager.GetAssets().PsChop1_1);
        else if (level == 1)
            MonoSingleton<AudioSvc>.Instance.PlayGameAudio(AssetsManager.GetAssets().PsChop2_2);
        else if (level == 2)
            MonoSingleton<AudioSvc>.Instance.PlayGameAudio(AssetsManager.GetAssets().PsChop3_3);
        else if (level == 3)
            MonoSingleton<AudioSvc>.Instance.PlayGameAudio(AssetsManager.GetAssets().PsChop4_4);
        else if (level == 4)
            MonoSingleton<AudioSvc>.Instance.PlayGameAudio(AssetsManager.GetAssets().PsChop5_5);
    }
    public void Vibrate()
    {
        // Vibrates only when the saved Shake setting equals 1.
        if(AssetsManager.ReadSetData().Shake==1)
            VibrationController.instance.Shake();
    }
    public void PlayDiBanSound_Grate()
    {
        // Same level-to-clip mapping as PlayDiBanSound, using the grate clips.
        if(level==0)
           MonoSingleton<AudioSvc>.Instance.PlayGameAudio(AssetsManager.GetAssets().PsGrate_1);
        else if (level == 1)
            MonoSingleton<AudioSvc>.Instance.PlayGameAudio(AssetsManager.GetAssets().PsGrate_2);
        else if (level == 2)
            MonoSingleton<AudioSvc>.Instance.PlayGameAudio(AssetsManager.GetAssets().PsGrate_3);
        else if (level == 3)
            MonoSingleton<AudioSvc>.Instance.PlayGameAudio(AssetsManager.GetAssets().PsGrate_4);
        else if (level == 4)
            MonoSingleton<AudioSvc>.Instance.PlayGameAudio(AssetsManager.GetAssets().PsGrate_5);
    }
    public void PlayMuBanSound()
    {
        MonoSingleton<AudioSvc>.Instance.PlayGameAudio(AssetsManager.GetAssets().PsWrongHit);
    }

    public void PlayDeathSound()
    {
        MonoSingleton<AudioSvc>.Instance.PlayGameAudio(AssetsManager.GetAssets().PsDeath);
    }
    public void WinGoToBoilerRoom()
    {
        print("lordetec--Cut--WinGoToBoilerRoom");
        //胜利换场景
        EventCenter.Broadcast(EventDefine.OpenSceneChangePanel);
        // The camera and light changes run once, 500 ms after the scene-change panel opens, and
        // need objects named OverCameraObj, Spot Light and Generator.
        MonoSingleton<TimeSvc>.Instance.AddTimeTask((int tid) =>
        {
            Transform newCameraNode = GameObject.Find("OverCameraObj").GetComponent<Transform>();
            Camera.main.transform.position = newCameraNode.position;
            Camera.main.transform.rotation = newCameraNode.rotation;
            Transform lightTF = GameObject.Find("Spot Light").GetComponent<Transform>();
            lightTF.localPosition = new Vector3(-564.4857f, 48.90569f, 3.046908f);
            lightTF.localRotation = new Quaternion(0.7438474f, 0, 0, 0.6683494f);
            lightTF.GetComponent<Light>().color = new Color(0.5f, 0.5f, 0.5f, 1);
            lightTF.GetComponent<Light>().intensity = 2f;

            GameObject Generator = GameObject.Find("Generator");

            Generator.GetComponent<Generator>().FireIt(knifeType);

        }, 500, PETimeUnit.Millisecond, 1);
    }
}
