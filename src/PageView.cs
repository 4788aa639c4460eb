using UnityEngine;

/// <summary>
/// 翻页视图（ItemController 引用，目前没有功能）
/// </summary>
public class PageView : MonoBehaviour
{
}
