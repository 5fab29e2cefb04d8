/*
 * Tracks a daily allowance of treasure-mode reward runs and keeps it in local storage. Two stored
 * values work together: the remaining count and the server time of the last reset.
 * RefreshTreasureCount asks the server for the current time. On the first run, or once the
 * calendar day has moved on, it resets the count to three. UseTreasureCount spends runs and
 * records whether the last attempt was allowed, which CanGetAward then reports.
 */
using System;

using CodeStage.AntiCheat.ObscuredTypes;

using Net;

using rallario;

/// <summary>
/// Lazily created singleton whose private instance field is set only in the getter, so the count
/// loaded in the constructor lives for the rest of the session.
/// </summary>
public class ModeArderDataMgr
{
    private static ModeArderDataMgr instance;

    /// <summary>
    /// When true, UseTreasureCount grants every request without touching the stored count.
    /// </summary>
    private bool isDebug = false;

    //获取奖励（次数大于0）
    private bool isHaveAward;

    /// <summary>
    /// treasureTimeModel holds the server time of the last reset as DateTime text, and an empty
    /// value means no reset has happened yet.
    /// </summary>
    private StorageModel treasureTimeModel;
    private StorageModel treasureCountModel;

    /// <summary>
    /// In-memory copy of the remaining count, written back to treasureCountModel on every change.
    /// </summary>
    private int treasureTime;

    //活动寻宝次数恒定=3
    private int getAwardTime = 3;

    private Action onNetCallBack;

    public ModeArderDataMgr()
    {
        treasureTimeModel = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_TreasureTime);
        treasureCountModel = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_TreasureCount);
        treasureTime = 0;
        // If the stored text is missing or not a number, TryParse leaves treasureTime at 0, so no
        // runs are available until a refresh resets the count.
        int.TryParse(treasureCountModel.SaveValue, out treasureTime);
    }

    public static ModeArderDataMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ModeArderDataMgr();
            }
            return ModeArderDataMgr.instance;
        }
    }

    public ObscuredInt GetTreasureCount()
    {
        return treasureTime;
    }

    public bool UseTreasureCount(int useNum)
    {
        if (isDebug)
        {
            return true;
        }
        bool tempIsHave = false;

        // Example: with 1 run left and useNum 1, 1 - 1 = 0 passes and "0" is saved; a second call
        // gives -1, fails and leaves the count at 0.
        if (treasureTime - useNum >= 0)
        {
            treasureTime -= useNum;
            treasureCountModel.SaveValue = treasureTime.ToString();
            treasureCountModel.Save();
            tempIsHave = true;
            // isHaveAward mirrors the result of the latest call, so a failed spend makes
            // CanGetAward report false.
            isHaveAward = true;
        }
        else
        {
            tempIsHave = false;
            isHaveAward = false;
        }
        return tempIsHave;
    }

    public bool CanGetAward()
    {
        return isHaveAward;
    }

    public void RefreshTreasureCount(Action callBack)
    {
        this.onNetCallBack = callBack;
        // The listener is added before the request is sent so the reply cannot be missed, and
        // OnGetServerTimeRes removes it again.
        HttpHelper.HH.AddListener(CSCmdType.GET_SERVER_TIME_RES, OnGetServerTimeRes);
        HttpHelper.HH.SendMsg(CSCmdType.GET_SERVER_TIME_REQ, new GetServerTimeReq(), true);
    }

    private void OnGetServerTimeRes(Message msg)
    {
        if (msg != null)
        {
            GetServerTimeRes res = msg.Body<GetServerTimeRes>();
            if (res != null && res.RetCode == 0)
            {
                var tempServerTime = UnGfx.ConvertIntDateTime(res.cur_timestamp_ins);

                // No saved reset time means this is the first refresh, so the full allowance is
                // granted and the server time recorded.
                if (string.IsNullOrEmpty(treasureTimeModel.SaveValue))
                {
                    treasureTime = getAwardTime;
                    treasureTimeModel.SaveValue = tempServerTime.ToString();
                    treasureCountModel.SaveValue = treasureTime.ToString();
                    treasureTimeModel.Save();
                    treasureCountModel.Save();
                }
                else
                {
                    DateTime tempLastDateTime = Convert.ToDateTime((string)treasureTimeModel.SaveValue);
                    // Comparing yyyyMMdd integers compares calendar days only, so the reset
                    // happens on the first refresh after the day boundary rather than 24 hours
                    // after the last reset; year and month digits lead, so a new month or year
                    // also compares larger.
                    int tempCurDate = int.Parse(tempServerTime.ToString("yyyyMMdd"));
                    int tempOldTime = int.Parse(tempLastDateTime.ToString("yyyyMMdd"));

                    if (tempOldTime < tempCurDate)
                    {
                        treasureTime = getAwardTime;
                        treasureTimeModel.SaveValue = tempServerTime.ToString();
                        treasureCountModel.SaveValue = treasureTime.ToString();
                        treasureTimeModel.Save();
                        treasureCountModel.Save();
                    }
                }
            }
            else
            {
                //网络请求失败则弹出错误提示
                if (res != null)
                {
                    TipMgr.Instance.SetNetTipInfo(res.RetCode);
                }
            }
        }
        // The listener is removed and the callback runs whatever the outcome, including a null
        // message or an error code, so callers always redraw their count label, possibly with an
        // unchanged value.
        HttpHelper.HH.RemoveListener(CSCmdType.GET_SERVER_TIME_RES, OnGetServerTimeRes);
        if (this.onNetCallBack != null)
        {
            onNetCallBack();
        }
    }
}
