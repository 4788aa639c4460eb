/*
 * Persistent root singleton. It survives scene loads and initializes the TimeSvc, AudioSvc and
 * AdvertisementManager components on its own GameObject in Awake. It opens the menu in Start and
 * holds the current score and opened chest count.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameRoot : MonoSingleton<GameRoot>
{
    [HideInInspector] public int curScore;
    [HideInInspector] public int curBox;//当前打开的宝箱数量
    public StartPanel startPanel;
    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
        // These three components must be on this same GameObject; otherwise GetComponent returns
        // null and the Init call fails.
        GetComponent<TimeSvc>().Init();
        GetComponent<AudioSvc>().Init();
        GetComponent<AdvertisementManager>().Init();
    }

    // Start is called before the first frame update
    void Start()
    {
        EventCenter.Broadcast(EventDefine.OpenMenuPanel, true);
    }

    public PlayerData GetPlayerData()
    {
        // Rereads the file on every call; no copy of the player data is kept here.
        return AssetsManager.ReadPlayerData();
    }

    public void SavePlayerData(PlayerData data)
    {
        AssetsManager.SavePlayerData(data);
    }
}
