/*
 * Loads the shared AssetsManager asset from Resources and keeps player, shop, settings and task
 * data as JSON text files in a StreamingFile folder under Application.persistentDataPath, using
 * LitJson. Each Read method deserializes its file if it exists. Otherwise it builds a default
 * object and calls the matching Save method, so the first read also creates the file. Each Save
 * method overwrites an existing file, or hands the JSON to FileUtil.CreateFile when the file is
 * absent. Level and task configuration come from TextAssets under Resources/Config, and the
 * instance fields hold audio clips, sprites and prefabs assigned in the Inspector.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using LitJson;

/// <summary>
/// The menu entry creates instances of this asset in the editor, and the clip, sprite and prefab
/// fields below are filled in its Inspector.
/// </summary>
[CreateAssetMenu(menuName = "CreateAssetsContent")]
public class AssetsManager : ScriptableObject
{ 
    /// <summary>
    /// 获得资源管理类
    /// </summary>
    /// <returns></returns>
    public static AssetsManager GetAssets()
    {
        // Resources.Load returns null unless an asset of this type named AssetsManager sits in a
        // Resources folder. Callers such as SDKManager, which read PsClaim and Coin from it,
        // depend on that asset. Nothing is cached here, so every call repeats the lookup.
        return Resources.Load<AssetsManager>("AssetsManager");
    }

    /// <summary>
    /// 玩家数据读取与存储
    /// </summary>
    public static PlayerData ReadPlayerData()
    {
        PlayerData data = null;
        // Resolves to persistentDataPath + "/StreamingFile/PlayerData.json.txt". SavePlayerData
        // rebuilds the same string, and the two must stay identical or reads and writes would use
        // different files.
        string datapath = Application.persistentDataPath + "/" + "StreamingFile" + "/" + "PlayerData.json.txt";
        if (File.Exists(datapath))
        {
            StreamReader sr = new StreamReader(datapath);
            string strdata = sr.ReadToEnd();
            sr.Close();
            // The file is trusted to hold valid PlayerData JSON. If LitJson cannot parse it, it
            // throws here, and no default is substituted.
            data = JsonMapper.ToObject<PlayerData>(strdata);
            return data;
        }
        // First-run defaults: level 1, stand level 1, no score or task progress, 2000 gold and
        // knife1 equipped.
        data = new PlayerData
        {
            GameLevel = 1,
            StandLevel = 1,
            HighestScorce = 0,
            Task = 0,
            Golds = 2000,
            Knife = "knife1"
        };
        // Saving at once means the next read takes the file branch and returns these same values
        // deserialized.
        SavePlayerData(data);
        
        return data;
    }

    public static void SavePlayerData(PlayerData data)
    {
        string datapath = Application.persistentDataPath + "/" + "StreamingFile" + "/" + "PlayerData.json.txt";
        // Both branches write the same JSON. The check only decides whether the file is written
        // directly or created through FileUtil.CreateFile, which takes the folder and the file
        // name separately.
        if (File.Exists(datapath))
        {
            string newData = JsonMapper.ToJson(data);
            // A StreamWriter opened on a path truncates the existing file, so the whole object
            // replaces the old content.
            StreamWriter sw = new StreamWriter(datapath);
            sw.Write(newData);
            sw.Close();
        }
        else
        {
            string dataStr = JsonMapper.ToJson(data);
            FileUtil.CreateFile(Application.persistentDataPath + "/" + "StreamingFile" + "/", "PlayerData.json.txt", dataStr);
        }
    }

    /// <summary>
    /// 商店数据读取与存储
    /// </summary>
    public static ShopData ReadShopData()
    {
        ShopData data = null;
        string datapath = Application.persistentDataPath + "/" + "StreamingFile" + "/" + "ShopData.json.txt";
        if (File.Exists(datapath))
        {
            StreamReader sr = new StreamReader(datapath);
            string strdata = sr.ReadToEnd();
            sr.Close();
            data = JsonMapper.ToObject<ShopData>(strdata);
            return data;
        }
        // Unlike player and settings data, the shop default depends entirely on ShopData's own
        // constructor and field initializers.
        data = new ShopData();
        SaveShopData(data);

        return data;
    }

    public static void SaveShopData(ShopData data)
    {
        string datapath = Application.persistentDataPath + "/" + "StreamingFile" + "/" + "ShopData.json.txt";
        if (File.Exists(datapath))
        {
            string newData = JsonMapper.ToJson(data);
            StreamWriter sw = new StreamWriter(datapath);
            sw.Write(newData);
            sw.Close();
        }
        else
        {
            string dataStr = JsonMapper.ToJson(data);
            FileUtil.CreateFile(Application.persistentDataPath + "/" + "StreamingFile" + "/", "ShopData.json.txt", dataStr);
        }
    }

    /// <summary>
    /// 設置数据读取与存储
    /// </summary>
    [Tooltip("显示设置面板中的精灵图片")] public Sprite[] SetSprite = new Sprite[2];
    /// <summary>
    /// Both sprite arrays are Inspector-assigned instance fields. They are reached through
    /// GetAssets(), not through the static data methods around them.
    /// </summary>
    [Tooltip("购物面板点击后更换背景图片")] public Sprite[] ClickChangeBG = new Sprite[2];
    public static SetData ReadSetData()
    {
        SetData data = null;
        string datapath = Application.persistentDataPath + "/" + "StreamingFile" + "/" + "SetData.json.txt";
        if (File.Exists(datapath))
        {
            StreamReader sr = new StreamReader(datapath);
            string strdata = sr.ReadToEnd();
            sr.Close();
            data = JsonMapper.ToObject<SetData>(strdata);
            return data;
        }
        // Settings defaults: Shake 0, Sound 1, FragileTool 0.
        data = new SetData()
        {
            Shake = 0,
            Sound = 1,
            FragileTool = 0
        };
        SaveSetData(data);

        return data;
    }

    public static void SaveSetData(SetData data)
    {
        string datapath = Application.persistentDataPath + "/" + "StreamingFile" + "/" + "SetData.json.txt";
        if (File.Exists(datapath))
        {
            string newData = JsonMapper.ToJson(data);
            StreamWriter sw = new StreamWriter(datapath);
            sw.Write(newData);
            sw.Close();
        }
        else
        {
            string dataStr = JsonMapper.ToJson(data);
            FileUtil.CreateFile(Application.persistentDataPath + "/" + "StreamingFile" + "/", "SetData.json.txt", dataStr);
        }
    }

    /// <summary>
    /// Looks up the given key in the Config/cutcp_data JSON object, then copies that entry's
    /// integer id and every string in its slicable_name array. For example, an entry "1":
    /// {"id":1,"slicable_name":["a","b"]} yields id 1 and two names. The key must exist, and
    /// LevelData must already create its slicable_name list, because names are added to it.
    /// </summary>
    public static LevelData GetLevelData(string level)
    {
        LevelData leveldata = new LevelData();
        string cp_data = Resources.Load<TextAsset>("Config/cutcp_data").text;
        JsonData json = JsonMapper.ToObject(cp_data);
        JsonData curlevel = json[level];

        JsonData levelJson = curlevel["slicable_name"];
        // The (int) cast requires the JSON value to be stored as an integer.
        leveldata.id = (int)curlevel["id"];

        for (int i = 0; i < levelJson.Count; i++)
        {
            leveldata.slicable_name.Add((string)levelJson[i]);
        }

        return leveldata;
    }

    /// <summary>
    /// Expects Config/duty to be a top-level JSON array. The JSON key TaskAward is copied into the
    /// field TaskAwark, so the mapping depends on these exact literal names.
    /// </summary>
    public static List<TaskConfig> GetTaskList()
    {
        List<TaskConfig> tasklist = new List<TaskConfig>();
        string tasks = Resources.Load<TextAsset>("Config/duty").text;
        JsonData json = JsonMapper.ToObject(tasks);
        for (int i = 0; i < json.Count; i++)
        {
            TaskConfig data = new TaskConfig();
            data.id = (int)json[i]["id"];
            data.TaskTotal = (int)json[i]["TaskTotal"];
            data.TaskAwark = (int)json[i]["TaskAward"];
            data.TaskDetails = json[i]["TaskDetails"].ToString();
            tasklist.Add(data);
        }
        return tasklist;
    }

    public static List<TaskData> GetTaskDatas()
    {
        // Nothing here checks that the file exists or supplies a default. TaskData.json.txt must
        // already have been written by SaveTaskDatas, or constructing the StreamReader throws.
        StreamReader sr = new StreamReader(Application.persistentDataPath + "/" + "StreamingFile" + "/" + "TaskData.json.txt");
        string strdata = sr.ReadToEnd();
        sr.Close();
        List<TaskData> alldata = new List<TaskData>();
        JsonData json = JsonMapper.ToObject(strdata);
        // Enumerating the JsonData walks the elements of the top-level array, and each element
        // must carry all five keys read below.
        foreach (JsonData j in json)
        {
            TaskData data = new TaskData();
            data.TaskID = (int)j["TaskID"];
            data.TaskTotal = (int)j["TaskTotal"];
            data.TaskAward = (int)j["TaskAward"];
            data.CurFinish = (int)j["CurFinish"];
            data.TaskDetails = j["TaskDetails"].ToString();
            alldata.Add(data);
        }
        return alldata;
    }

    /// <summary>
    /// Serializes the whole list and replaces whatever task list was stored before. GetTaskDatas
    /// reads it back field by field.
    /// </summary>
    public static void SaveTaskDatas(List<TaskData> tasklist)//这里进行存储
    {
        string datapath = Application.persistentDataPath + "/" + "StreamingFile" + "/" + "TaskData.json.txt";
        if (File.Exists(datapath))
        {
            string newdata = LitJson.JsonMapper.ToJson(tasklist);
            System.IO.StreamWriter sw = new System.IO.StreamWriter(datapath);
            sw.Write(newdata);
            sw.Close();
        }
        else
        {
            string dataStr = LitJson.JsonMapper.ToJson(tasklist);
            FileUtil.CreateFile(Application.persistentDataPath + "/" + "StreamingFile" + "/", "TaskData.json.txt", dataStr);
        }
    }

    #region Resources
    #region 音效
    /// <summary>
    /// Clips handed to AudioSvc via GetAssets(). For example, SDKManager plays PsClaim when it
    /// grants ad coins.
    /// </summary>
    public AudioClip PsBlender;
    public AudioClip PsBowl;
    public AudioClip PsCheck;
    public AudioClip PsChestOpen;
    public AudioClip PsChop1_1;
    public AudioClip PsChop2_2;
    public AudioClip PsChop3_3;
    public AudioClip PsChop4_4;
    public AudioClip PsChop5_5;
    public AudioClip PsClaim;
    public AudioClip PsClick;
    public AudioClip PsCombo1;
    public AudioClip PsCombo2;
    public AudioClip PsCombo3;
    public AudioClip PsCombo4;
    public AudioClip PsCombo5;
    public AudioClip PsConfetti;
    public AudioClip PsDeath;
    public AudioClip PsFinish;
    public AudioClip PsGrate_1;
    public AudioClip PsGrate_2;
    public AudioClip PsGrate_3;
    public AudioClip PsGrate_4;
    public AudioClip PsGrate_5;
    public AudioClip PsHalloween;
    public AudioClip PsLaunchbox;
    public AudioClip PsPiggy;
    public AudioClip PsRecycle;
    public AudioClip PsSoup;
    public AudioClip PsTokenWink;
    public AudioClip PsVeggieOpen;
    public AudioClip PsWok;
    public AudioClip PsWrongHit;
    public AudioClip PsXmas;
    public AudioClip SandChop;
    public AudioClip SandCutting;
    #endregion
    #region 精灵图片
    public Sprite OtherSp;
    public Sprite CurrSp;
    #endregion
    #region Prefab第一阶段预设体
    /// <summary>
    /// SDKManager spawns the Coin prefab through LeanPool.
    /// </summary>
    [Tooltip("任务的预制件")]
    public GameObject Task;
    [Tooltip("金币的预制件")]
    public GameObject Coin;
    [Tooltip("提示框的的预制件")]
    public GameObject Hint;
#endregion
#endregion
}
