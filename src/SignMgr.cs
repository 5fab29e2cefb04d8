/*
 * Keeps a sign-in day counter in local storage and opens or closes the sign-in panel. The Instance
 * getter runs Init once, which loads the stored count and time stamp and sets isShow. AddDay
 * increments the count, saves it, stamps the current time and clears isShow. While the panel
 * exists it is subscribed to GetAwardSuc, and Close removes that subscription.
 */
using System;
using UnityEngine;

public class SignMgr
{
    private static SignMgr instance;
    public UISign sign;
    private bool isExist = false;

    public int dayIndex;
    StorageModel LocalSignDay;

    public static SignMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new SignMgr();
                instance.Init();
            }
            return instance;
        }
    }

    public bool isShow { get; set; }

    public void Close()
    {
        if (sign != null)
        {
            sign.Close(20);
            LevelRewardActionMgr.GetAwardSuc -= sign.UISucUpdate;
            sign = null;
        }
        isExist = false;

        GuideMgr.Instance.DoInstruction();
    }

    public void LoadUI()
    {
        if (isExist)
        {
            return;
        }
        isExist = true;
        UIManager.Instance.LoadUI("UI/Prefab/SignIn", loadSign);

        GuideMgr.Instance.FinishInstruction();
    }

    private void loadSign(UIBase obj)
    {
        sign = obj as UISign;
        LevelRewardActionMgr.GetAwardSuc += sign.UISucUpdate;
    }

    public void Init()
    {
        isShow = OverDay();
    }
    public void AddDay()
    {
        dayIndex++;
        // The count is stored as a string and the time stamp is saved separately; OverDay parses
        // both back on the next Init.
        LocalSignDay.SaveValue = dayIndex.ToString();
        LocalSignDay.Save();
        LocalSignDay.SaveUpTeim(DateTime.Now.ToString());
        isShow = false;
        //刷新左侧小红点
        if(HallSys.Instance.GetUIMainMenu()!=null)
            HallSys.Instance.GetUIMainMenu().CheckLeftIcons();
    }
    private bool OverDay()
    {
        LocalSignDay = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_SignDay);

        // A missing or empty stored value counts as day 0.
        dayIndex = (LocalSignDay.SaveValue != null && LocalSignDay.SaveValue != "") ? int.Parse(LocalSignDay.SaveValue) : 0;

        string saveTimeStr = LocalSignDay.LoadUpTeim();
        if (saveTimeStr == null || saveTimeStr.Length < 1)
            saveTimeStr = new DateTime().ToString();
        int Day = UnGfx.DateDiffDay(DateTime.Now, Convert.ToDateTime(saveTimeStr));

        // The panel is hidden only when seven or more days are recorded and Day is at least 1:
        // dayIndex 7 with Day 2 gives false, and dayIndex 3 gives true whatever Day is.
        if (dayIndex >= 7 && Day >= 1)
            return false;
        else
            return true;
    }

    protected DateTime today = DateTime.MinValue;

    public void SetToday(DateTime d)
    {
        today = d;
    }
    public DateTime GetToday()
    {
        return today;
    }
}
