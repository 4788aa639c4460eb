using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The tests' one set-up: a save folder and the game started by host/'s code, then driven with
/// the input the typed commands give.
/// </summary>
public static class Play
{
    /// <summary>Starts the game on a fresh save folder, or restarts it on the given one.</summary>
    public static string Boot(string dir = null, int seed = 1)
    {
        Engine.Reset();
        ((IDictionary)typeof(EventCenter).GetField("m_EventTable", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        Debug.errors.Clear();
        Debug.output = TextWriter.Null;
        UnityEngine.Random.InitState(seed);
        if (dir == null) FreshSaves();
        else Application.persistentDataPath = dir;
        GameScenes.Boot();
        Player.Frames(2);
        return Application.persistentDataPath;
    }

    /// <summary>Points the save folder at a new, empty one.</summary>
    public static string FreshSaves() => Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "cut-tests-" + Path.GetRandomFileName());

    public static void Seconds(float s) => Player.Frames((int)Math.Ceiling(s / Engine.FrameTime) + 1);
    public static void Click(string path) => Assert.True(Player.Click(path), "nothing to click at " + path);
    public static bool Shown(string path) => Player.Find(path) != null;
    public static T Get<T>(string path) => Player.Find(path).GetComponent<T>();
    public static string Text(string path) => Get<UnityEngine.UI.Text>(path).text;
    public static int Coins => AssetsManager.ReadPlayerData().Golds;

    public static void Save(Action<PlayerData> change)
    {
        PlayerData data = AssetsManager.ReadPlayerData();
        change(data);
        AssetsManager.SavePlayerData(data);
    }

    public static void Shop(Action<ShopData> change)
    {
        ShopData data = AssetsManager.ReadShopData();
        change(data);
        AssetsManager.SaveShopData(data);
    }

    /// <summary>A careful player: holds the press while food is at the knife and no board is near.</summary>
    public static void PlayUntil(Func<bool> done, int frames = 3000)
    {
        for (int i = 0; i < frames && !done(); i++)
        {
            var ahead = Player.Ahead();
            bool board = ahead.Any(x => x.tag.EndsWith("_board") && x.d < 3.5f);
            bool food = ahead.Any(x => x.tag == "slices" && x.d < 2.5f);
            if (food && !board) Player.Press(1); else Player.Frames(1);
        }
        Assert.True(done(), "the level did not end");
    }
}
