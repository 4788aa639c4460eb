using UnityEngine;

/// <summary>
/// 面板基类：Awake 时先 Init（默认隐藏面板），再注册事件
/// </summary>
public class BaseUI : MonoBehaviour
{
    private void Awake()
    {
        Init();
        EventRegister();
    }

    public virtual void Init()
    {
        Hide(false);
    }

    public virtual void EventRegister()
    {
    }

    /// <summary>
    /// true 显示面板，false 隐藏面板
    /// </summary>
    public void Hide(bool isShow)
    {
        gameObject.SetActive(isShow);
    }
}
