/*
 * One-second countdown driven by a repeating Timer entry. It writes the remaining seconds to an
 * optional label and invokes a callback when the count reaches zero. Begin replaces any running
 * countdown, and End removes the timer entry and clears the label, callback and remaining time.
 * The first two Begin overloads tick through OnTimer and show plain seconds or mm:ss; in guard and
 * endless levels they also drive a battle countdown display. The overload taking iformat ticks
 * through OnTimers and shows hh:mm:ss for 1 or a day, hour, minute and second text for 2.
 */
using UnityEngine;
using System.Collections.Generic;


public class TimeElapse 
{
    /// <summary>
    /// Handle returned by Timer.Instance.Add and needed to remove the entry; it is null when no
    /// countdown runs.
    /// </summary>
    private object timer = null;
    private int leftTime = 0;
    
    private UILabel lblCountDown;
    /// <summary>
    /// When true the label shows mm:ss, otherwise the bare second count.
    /// </summary>
    private bool bClockType = false;
    private System.Action callBack = null;
    int format = 1;

	public TimeElapse ()
    {
	}

    /// <summary>
    /// 计时
    /// </summary>
    public void Begin(int lTime, UILabel lblTime, System.Action cb, bool bType = false, bool bScale = true)
    {
        if (timer != null)
        {
            End();
        }

        // A new entry fires OnTimer every second; UpdateUI runs at once so the label shows lTime
        // before the first tick.
        timer = Timer.Instance.Add(1f, -1, OnTimer, bScale);
        lblCountDown = lblTime;
        callBack = cb;
        bClockType = bType;
        leftTime = lTime;

        UpdateUI();
    }

    /// <summary>
    /// 计时
    /// </summary>
    public void Begin(int lTime, System.Action cb, bool bType = false, bool bScale = true)
    {
        // Counts without a label: every earlier run went through End, which cleared lblCountDown,
        // so only the callback reports the result.
        if (timer != null)
        {
            End();
        }

        timer = Timer.Instance.Add(1f, -1, OnTimer, bScale);
        callBack = cb;
        bClockType = bType;
        leftTime = lTime;

        UpdateUI();
    }

    /// <summary>
    /// 重载计时
    /// </summary>
    public void Begin(int lTime, UILabel lblTime, System.Action cb,int iformat, bool bType = false, bool bScale = true)
    {
        if (timer != null)
        {
            End();
        }

        timer = Timer.Instance.Add(1f, -1, OnTimers, bScale);
        lblCountDown = lblTime;
        callBack = cb;
        bClockType = bType;
        leftTime = lTime;
        // The format is stored so every OnTimers tick renders the same layout.
        format = iformat;
        UpdateLabel(format);
    }

    /// <summary>
    /// 结束计时
    /// </summary>
    public void End()
    {
        lblCountDown = null;
        callBack = null;
        //重置时间，方便GetLeftTime函数返回
        //这样做会造成，计时还在进行，GetLeftTime返回0的问题
        leftTime = 0;
        // Removing the entry stops further ticks; a second End call only clears the fields again.
        if (timer != null)
        {
            Timer.Instance.Remove(timer);
            timer = null;
        }
    }
    /// <summary>
    /// 获取剩余时间
    /// </summary>
    public int GetLeftTime()
    {
        return leftTime;
    }

    public void OnTimer()
    {
        // Example: started at 3, the ticks show 2 and then 1; at 0 the callback runs and End
        // clears the label.
        leftTime--;
        // In guard levels the last ten seconds, and in endless levels the last six, are mirrored
        // onto the battle countdown display. These checks come before the zero check, so the
        // display also receives 0 and hides itself.
        if (leftTime <= 10 && LevelSys.Instance.GetLevelType() == LevelType.Level_Guard_Type)
        {
            OnDefendTimerStart(leftTime);
        }
        if (leftTime <= 6 && LevelSys.Instance.GetLevelType() == LevelType.Level_Endless_Type)
        {
            OnEndlessTimerStart(leftTime);
        }
        if (leftTime <= 0)
        {
            // Writes 0 while the label is still set, because End below clears it and the final
            // UpdateUI then writes nothing.
            UpdateUI();
            if (callBack != null)
            {
                callBack();
            }
            // End follows the callback, so a Begin made inside the callback is ended straight
            // away.
            End();
        }

        UpdateUI();
    }
    /// <summary>
    /// 倒计时 不为负值
    /// </summary>
    public void OnTimers()
    {
        leftTime--; 
        if (leftTime <= 0)
        {
            // Same flow as OnTimer, but without the level displays and using the stored format.
            UpdateLabel(format);
            if (callBack != null)
            {
                callBack();
            }
            End();
        }

        UpdateLabel(format);
    }

    public void OnDefendTimerStart(int t)
    {
        // Shows the battle countdown if it is hidden, writes t and replays its Animation on every
        // tick; at 0 it is hidden again.
        if (!BattleMgr.Ins.GetDenfendCount().gameObject.activeSelf)
        {
            BattleMgr.Ins.GetDenfendCount().gameObject.SetActive(true);
        }
        BattleMgr.Ins.GetDenfendCount().text = t.ToString();
        BattleMgr.Ins.GetDenfendCount().transform.GetComponent<Animation>().Play();
        if (t == 0)
            BattleMgr.Ins.GetDenfendCount().gameObject.SetActive(false);
    }

    public void OnEndlessTimerStart(int t)
    {
        BattleMgr.Ins.GetDenfendCount().text = t.ToString();
        // In endless levels the countdown is moved to where the sight UI sits, and the sight stays
        // hidden until t reaches 0.
        BattleMgr.Ins.GetDenfendCount().transform.localPosition = BattleMgr.Ins.uiBattle.Sight.transform.localPosition;
        BattleMgr.Ins.uiBattle.Sight.Hide();
        if (!BattleMgr.Ins.GetDenfendCount().gameObject.activeSelf)
        {
            BattleMgr.Ins.GetDenfendCount().gameObject.SetActive(true);
        }
        BattleMgr.Ins.GetDenfendCount().transform.GetComponent<Animation>().Play();
        if (t == 0)
        {
            BattleMgr.Ins.GetDenfendCount().gameObject.SetActive(false);
            BattleMgr.Ins.uiBattle.Sight.Show();
        }
    }

    private void UpdateUI()
    {
        if (lblCountDown != null)
        {
            if (bClockType)
            {
                lblCountDown.text = TimeSecToString();
            }
            else
            {
                lblCountDown.text = leftTime.ToString();
            }
        }
    }
    /// <summary>
    /// 时间转文本 mm:ss为单位
    /// </summary>
    private string TimeSecToString()
    {
        // Example: 125 seconds gives a minute part of 2 and a second part of 5.
        string strMinute = ConstStringTable.GetTimeIntern(leftTime / 60);
        string strSecond = ConstStringTable.GetTimeIntern(leftTime % 60);
        string strResult = strMinute + ":" + strSecond;

        return strResult;
    }
    /// <summary>
    /// 时间转文本 hh:mm:ss为单位
    /// </summary>
    private string TimeSecToHourString()
    {
        // Example: 3725 seconds gives hour 1, minute (3725 % 3600) / 60 = 2, and second 5.
        string strHour = ConstStringTable.GetTimeIntern(leftTime / 3600);
        string strMinute = ConstStringTable.GetTimeIntern((leftTime % 3600) / 60);
        string strSecond = ConstStringTable.GetTimeIntern(leftTime % 60);
        string strResult = strHour + ":" + strMinute + ":" + strSecond;

        return strResult;
    }
    /// <summary>
    /// 返回天 小时 分 秒
    /// </summary>
    private string TimeSecToDayString()
    {
        // Example: 90061 seconds gives day 1, hour 1, minute 1 and second 1.
        string strDay = ConstStringTable.GetTimeIntern(leftTime / (24 * 3600));
        string strHour = ConstStringTable.GetTimeIntern((leftTime % (24 * 3600)) / 3600);
        string strMinute = ConstStringTable.GetTimeIntern((leftTime % 3600) / 60);
        string strSecond = ConstStringTable.GetTimeIntern(leftTime % 60);
        string strResult = strDay + "天" + strHour + "小时" + strMinute + "分" + strSecond + "秒";
        return strResult;
    }

    private void UpdateLabel(int format)
    {
        if (lblCountDown != null)
        {
            // Any format other than 1 or 2 leaves the label unchanged.
            if (format == 1)
               lblCountDown.text = TimeSecToHourString();
            else if (format == 2)
               lblCountDown.text = TimeSecToDayString();
        }
    }

}
