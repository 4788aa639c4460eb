/*
 * Each call clones the Hint prefab under this object and writes msg into its first Text, so
 * several hints can be on screen at once.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 提示框：显示提示文字，1.5 秒后移除
/// </summary>
public class HintLogUtil : MonoSingleton<HintLogUtil>
{
    public void OpenHintBox(string msg)
    {
        GameObject hint = Instantiate(AssetsManager.GetAssets().Hint, transform, false);
        hint.GetComponentInChildren<Text>().text = msg;
        Destroy(hint, 1.5f);
    }
}
