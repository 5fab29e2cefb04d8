/*
 * Keeps one shared countdown timer behind a lazily created singleton, so every screen that asks
 * for the countdown drives the same timer. InitCountDown starts it from the stored InitDelayTime.
 * The RefreshCountDown overloads either restart it from what is left or start it from a given
 * time. EndCountDown stops it, and GetRemainTime reads it. Each start call passes the same fixed
 * trailing arguments to TimeElapse.Begin.
 */
using ProtoBuf;
using System;
using UnityEngine;

public class CountDownMgr  {

    private static CountDownMgr instance;

    private StorageNewGiftData newGiftData;

    private int newGiftCanGetID;

    private int delayTime;

    private long initDelayTime;

    public bool isNoNet = false;

    private bool activeIsOver = false;

    /// <summary>
    /// Every method in this class goes through this one timer, so starting a countdown from any of
    /// them replaces the one running before.
    /// </summary>
    private TimeElapse timeElapse = new TimeElapse();

    private CountDownMgr()
    { 
    }

    public static CountDownMgr Instance
    {
        get 
        {
            if (instance == null)
            {
                instance = new CountDownMgr();
            }
            return instance;
        }
    }
    public long InitDelayTime
    {
        get
        {
            return initDelayTime;
        }
        set
        {
            initDelayTime = value;
        }
    }

    public bool ActiveIsOver
    {
        get { return activeIsOver; }
        set { activeIsOver = value; }
    }

    /// <summary>
    /// 倒计时初始化
    /// </summary>
    /// <param name="lblCountDown">倒计时标签</param>
    /// <param name="call">倒计时结束回调</param>
    public void InitCountDown(UILabel lblCountDown, Action call)
    {
        // A zero or negative delay runs the callback at once and never starts the timer. The long
        // delay is narrowed to int before it is passed to the timer.
        if (InitDelayTime <= 0)
        {
            call();
        }
        else
        {
            timeElapse.Begin((int)InitDelayTime, lblCountDown, call, 1, false, true);
        }
    }

    public void RefreshCountDown( UILabel lblCountDown,Action call)
    {
        // Restarts the shared timer from its own remaining time, bound to the new label and
        // callback. For example, 37 left restarts it at 37. At zero or below, the callback runs
        // right away instead.
        if (timeElapse.GetLeftTime() <= 0)
        {
            call();
        }
        else
        {
            timeElapse.Begin(timeElapse.GetLeftTime(), lblCountDown, call, 1, false, true);
        }
    }

    public void RefreshCountDown(int time, UILabel lblCountDown, Action call)
    {
        // The label is switched on only when the time is positive and a label is given. The timer
        // is started in every case, including a time of zero.
        if (time > 0 && lblCountDown != null)
        {
            lblCountDown.gameObject.SetActive(true);
        }
        timeElapse.Begin(time, lblCountDown, call, 1, false, true);

    }
    
    /// <summary>
    /// 结束定时任务
    /// </summary>
    public void EndCountDown()
    {
        timeElapse.End();
    }


    public int GetRemainTime()
    {
        int remainTime = timeElapse.GetLeftTime();
        return remainTime;
    }


}
