/*
 * Maps food object names to colours for their particle effects. The keys end in "(Clone)", which
 * Unity appends to objects created with Instantiate, so they match spawned instances and not the
 * prefabs. Some entries use ready-made float colours, others are built from 0–255 values through
 * GetColor. Every colour keeps the default alpha of 1.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 食物粒子特效颜色集合
/// </summary>
public class Utils
{
    /// <summary>
    /// Each channel is divided by 255, so (255, 202, 216) becomes about (1, 0.792, 0.847). Values
    /// above 255 give channels above 1.
    /// </summary>
    public static Color GetColor(int r,int g,int b)
    {
        return new Color(r/255f, g / 255f, b / 255f);
    }
    /// <summary>
    /// The static initializer throws if a key appears twice, so a new entry needs a number not used
    /// yet. Reading a name that is not present with the indexer throws KeyNotFoundException, while
    /// TryGetValue returns false instead.
    /// </summary>
    public static Dictionary<string, Color> particle_color = new Dictionary<string, Color>()
    {
        {"food210(Clone)",new Color(0.88627452f, 0.35686275f,0.14117648f) },
        {"food211(Clone)",new Color(0.80784315f, 0.53333336f,0.20784314f) },
        {"food202(Clone)",new Color(0.7764706f, 0.27058825f,0.23529412f) },
        {"food203(Clone)",new Color(0.18039216f, 0.7137255f,0.14901961f) },
        {"food204(Clone)",new Color(0.6392157f, 0.22352941f,0.1882353f) },
        {"food205(Clone)",new Color(0.9254902f, 0.6666667f,0.28235295f) },
        {"food206(Clone)",new Color(1f, 0.9019608f,0.34901962f) },
        {"food207(Clone)",new Color(0.95686275f, 0.30588236f,0.26666668f) },
        {"food208(Clone)",new Color(0.4627451f, 0.29803923f,0.24705882f) },
        {"food209(Clone)",new Color(0.76862746f, 1f,0.9411765f) },
        {"food200(Clone)",new Color(1f, 0.8901961f,0.34117648f) },
        {"food201(Clone)",new Color(0.9411765f, 0.9411765f,0.9411765f) },
        {"food212(Clone)",new Color(0.2784314f, 0.47058824f,0.17254902f) },
        {"food213(Clone)",new Color(0.9137255f, 0.4f,0.1254902f) },
        {"food214(Clone)",new Color(0.9607843f, 0.25882354f,0.11764706f) },
        {"food215(Clone)",GetColor(255,202,216) },
        {"food216(Clone)",GetColor(161,227,240) },
        {"food217(Clone)",GetColor(255,252,100) },
        {"food218(Clone)",GetColor(136,84,32) },
        {"food219(Clone)",GetColor(200,121,60) },
        {"food220(Clone)",GetColor(197,119,86) },
        {"food221(Clone)",GetColor(55,95,28) },
        {"food222(Clone)",GetColor(255,200,224) },
        {"food223(Clone)",GetColor(156,73,51) },
        {"food224(Clone)",GetColor(255,227,87) },
        {"food225(Clone)",GetColor(165,74,177) },
        {"food226(Clone)",GetColor(255,210,144) },
        {"food227(Clone)",GetColor(221,93,65) },
        {"food228(Clone)",GetColor(248,37,45) },
        {"food229(Clone)",GetColor(179,130,74) },
        {"food230(Clone)",GetColor(255,227,176) },
        {"food231(Clone)",GetColor(255,182,29) },
        {"food232(Clone)",GetColor(254,189,29) },
        {"food233(Clone)",GetColor(255,229,60) },
        {"food234(Clone)",GetColor(255,245,214) },
         {"food290(Clone)",GetColor(255,182,71) }
    };
}
