/*
 * Runs callbacks on game time: AddTimeTask converts the delay to milliseconds, stores a task due
 * at now plus delay under a new id, and Update, once per frame, fires each due task and
 * reschedules it by its delay until its count runs out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 定时服务：按游戏时间在 Update 中执行定时任务
/// </summary>
public class TimeSvc : MonoSingleton<TimeSvc>
{
    private class TimeTask
    {
        public int tid;
        public Action<int> callBack;
        public double destTime;   // 到期时间（毫秒）
        public double delay;      // 间隔（毫秒）
        public int count;         // 剩余执行次数
    }

    private List<TimeTask> taskList = new List<TimeTask>();
    private int tid;

    public void Init()
    {
        taskList.Clear();
    }

    /// <summary>
    /// delay 按 timeUnit 计，任务每隔 delay 执行一次，共执行 count 次；返回任务 id，回调时传回
    /// </summary>
    public int AddTimeTask(Action<int> callBack, double delay, PETimeUnit timeUnit = PETimeUnit.Millisecond, int count = 1)
    {
        // Milliseconds and any other unit leave delay unchanged; for example, 2 with Second gives
        // 2000 ms.
        switch (timeUnit)
        {
            case PETimeUnit.Second:
                delay *= 1000;
                break;
            case PETimeUnit.Minute:
                delay *= 1000 * 60;
                break;
            case PETimeUnit.Hour:
                delay *= 1000 * 60 * 60;
                break;
            case PETimeUnit.Day:
                delay *= 1000 * 60 * 60 * 24;
                break;
        }
        // Ids start at 1, and Init does not reset them.
        tid++;
        taskList.Add(new TimeTask { tid = tid, callBack = callBack, destTime = GetNowTime() + delay, delay = delay, count = count });
        return tid;
    }

    private void Update()
    {
        double now = GetNowTime();
        // Tasks added by a callback wait for a later frame.
        List<TimeTask> dueList = taskList.FindAll(task => task.destTime <= now);
        foreach (TimeTask task in dueList)
        {
            task.count--;
            // A count of zero or less still runs once, and then the task is removed.
            if (task.count <= 0)
            {
                taskList.Remove(task);
            }
            else
            {
                // The delay is added to the old due time rather than to now, so a late frame does
                // not shift later runs; a task far behind fires only once per frame until it
                // catches up.
                task.destTime += task.delay;
            }
            task.callBack(task.tid);
        }
    }

    private double GetNowTime()
    {
        return Time.time * 1000.0;
    }
}
