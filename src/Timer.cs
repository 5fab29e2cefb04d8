using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 定时器。Add 返回的句柄用于 Remove 和 Reset，回调由 Client.Update 每帧驱动。
/// repeat 为回调次数：小于 0 一直重复，0 和 1 都只回调一次。
/// </summary>
public class Timer
{
    private class TimerItem
    {
        public float delay;
        public float left;
        public int repeat;
        public bool scale;
        public Action callback;
    }

    public static Timer Instance { get; private set; }

    private List<TimerItem> items = new List<TimerItem>();

    /// <summary>
    /// Each new Timer replaces Instance, so the last one constructed is the one reached through
    /// Instance.
    /// </summary>
    public Timer()
    {
        Instance = this;
    }

    /// <summary>
    /// bScale 为 true 时按 Time.deltaTime 计时（受 timeScale 影响），否则按真实时间。
    /// </summary>
    public object Add(float delay, int repeat, Action callback, bool bScale = true)
    {
        TimerItem item = new TimerItem();
        item.scale = bScale;
        item.callback = callback;
        Reset(item, delay, repeat);
        return item;
    }

    public void Remove(object timer)
    {
        items.Remove(timer as TimerItem);
    }

    /// <summary>
    /// 重新计时。已经结束或被移除的句柄会重新加入。
    /// </summary>
    public void Reset(object timer, float delay, int repeat)
    {
        TimerItem item = timer as TimerItem;
        if (item == null)
        {
            return;
        }
        item.delay = delay;
        item.left = delay;
        item.repeat = repeat;
        if (!items.Contains(item))
        {
            items.Add(item);
        }
    }

    public void Update()
    {
        if (items.Count == 0)
        {
            return;
        }

        // 回调里可能 Add、Remove 或 Reset，所以遍历副本；本帧中途被移除的不再回调。
        TimerItem[] list = items.ToArray();
        for (int i = 0; i < list.Length; i++)
        {
            TimerItem item = list[i];
            if (!items.Contains(item))
            {
                continue;
            }
            item.left -= item.scale ? Time.deltaTime : Time.unscaledDeltaTime;
            if (item.left > 0)
            {
                continue;
            }

            // A negative repeat is never decremented, so it never reaches 0 and repeats forever.
            // Repeat 1 becomes 0 here and repeat 0 is already 0, so both fire once.
            if (item.repeat > 0)
            {
                item.repeat--;
            }
            if (item.repeat == 0)
            {
                // Removed before the callback runs, so the callback can Reset the handle to add it
                // again.
                items.Remove(item);
            }
            else
            {
                // Adding the delay keeps the overshoot so the period does not drift. An item still
                // fires at most once per frame, even if several periods have passed.
                item.left += item.delay;
            }

            if (item.callback != null)
            {
                item.callback();
            }
        }
    }

    public void Dispose()
    {
        items.Clear();
        // Instance is cleared only if no newer Timer has replaced it.
        if (Instance == this)
        {
            Instance = null;
        }
    }
}
