/*
 * Static event table that maps each EventDefine to one combined delegate. AddListener chains a
 * callback in with Delegate.Combine. RemoveListener takes it out and drops the key once none
 * remain. Broadcast casts the stored delegate to the callback type for its argument count and
 * invokes it. All listeners of one event must therefore share one signature, and broadcasters must
 * pass matching argument types.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 事件中心：按 EventDefine 添加、移除监听并广播，支持 0、1、2 个参数
/// </summary>
public class EventCenter
{
    /// <summary>
    /// Shared by every caller for the life of the program; only removal takes keys out.
    /// </summary>
    private static Dictionary<EventDefine, Delegate> m_EventTable = new Dictionary<EventDefine, Delegate>();

    #region 添加监听
    public static void AddListener(EventDefine eventType, CallBack callBack)
    {
        OnListenerAdding(eventType, callBack);
    }
    public static void AddListener<T>(EventDefine eventType, CallBack<T> callBack)
    {
        OnListenerAdding(eventType, callBack);
    }
    public static void AddListener<T, X>(EventDefine eventType, CallBack<T, X> callBack)
    {
        OnListenerAdding(eventType, callBack);
    }
    #endregion

    #region 移除监听
    public static void RemoveListener(EventDefine eventType, CallBack callBack)
    {
        OnListenerRemoving(eventType, callBack);
    }
    public static void RemoveListener<T>(EventDefine eventType, CallBack<T> callBack)
    {
        OnListenerRemoving(eventType, callBack);
    }
    public static void RemoveListener<T, X>(EventDefine eventType, CallBack<T, X> callBack)
    {
        OnListenerRemoving(eventType, callBack);
    }
    #endregion

    #region 广播
    // A broadcast with no listener does nothing; one whose arguments differ from the listeners'
    // throws InvalidCastException.
    public static void Broadcast(EventDefine eventType)
    {
        Delegate d;
        // Combined listeners run in the order they were added, and a callback added twice runs
        // twice.
        if (m_EventTable.TryGetValue(eventType, out d))
        {
            ((CallBack)d)();
        }
    }
    public static void Broadcast<T>(EventDefine eventType, T arg)
    {
        Delegate d;
        if (m_EventTable.TryGetValue(eventType, out d))
        {
            ((CallBack<T>)d)(arg);
        }
    }
    public static void Broadcast<T, X>(EventDefine eventType, T arg1, X arg2)
    {
        Delegate d;
        if (m_EventTable.TryGetValue(eventType, out d))
        {
            ((CallBack<T, X>)d)(arg1, arg2);
        }
    }
    #endregion

    private static void OnListenerAdding(EventDefine eventType, Delegate callBack)
    {
        Delegate d;
        // When the key is absent d stays null, and Combine(null, callBack) returns callBack
        // itself.
        m_EventTable.TryGetValue(eventType, out d);
        // Delegate.Combine throws when the new listener's type differs from the ones already added.
        m_EventTable[eventType] = Delegate.Combine(d, callBack);
    }

    private static void OnListenerRemoving(EventDefine eventType, Delegate callBack)
    {
        Delegate d;
        if (m_EventTable.TryGetValue(eventType, out d))
        {
            // Removing a callback that is not in the chain leaves d unchanged; removing the last
            // one yields null, and the key is deleted so later broadcasts find nothing.
            d = Delegate.Remove(d, callBack);
            if (d == null)
            {
                m_EventTable.Remove(eventType);
            }
            else
            {
                m_EventTable[eventType] = d;
            }
        }
    }
}
