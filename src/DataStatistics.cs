/*
 * Collects gameplay and economy events and forwards each one to ZennebexDataAnalyse as a named
 * custom event carrying up to three string values, stored under the keys data1, data2 and data3.
 * Every static Statistics method clears one shared static dictionary, fills it and passes it to
 * Report, so calls are not meant to overlap. Callers set context fields such as moneyType,
 * changeType, obtainType and recordTime before calling, and several methods read or reset them.
 * Creating the singleton allocates that dictionary and subscribes to three level messages, which
 * turn into enemy batch birth and death reports.
 */
using System.Text;
using System.Collections.Generic;
using UnityEngine;

public class DataStatistics
{
    /// <summary>
    /// Shared buffer reused by every report. Only the constructor creates it, so Instance must be
    /// accessed before any static Statistics method runs.
    /// </summary>
    static Dictionary<string, string> tables;

    public DataStatistics()
    {
        tables = new Dictionary<string, string>();
        Messenger.AddListener<int, int>("MSG_LEVEL_BATCH_OVER", BacthOver);
        // Both trigger messages go to BatchStart, so a regular trigger and a scripted trigger
        // produce the same Born report.
        Messenger.AddListener<int, int, int>("MSG_LEVEL_TRIGGER_DONE", BatchStart);
        Messenger.AddListener<int, int, int>("MSG_LEVEL_TRIGGER_DONE_SCRIPT", BatchStart);
    }

    static DataStatistics m_Instance;
    /// <summary>
    /// Creates the single instance on first access. Its constructor then allocates tables and
    /// registers the message listeners.
    /// </summary>
    public static DataStatistics Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new DataStatistics();
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// Every report passes through here and hands over the same shared dictionary object each time.
    /// </summary>
    static void Report(string eventID,Dictionary<string, string> datas)
    {
        ZennebexDataAnalyse.custom(eventID, datas);
    }

    /// <summary>
    /// Undoes the constructor: it empties the buffer and removes the three listeners the
    /// constructor added, using the same message names and handlers.
    /// </summary>
    public void Dispose()
    {
        tables.Clear();
        Messenger.RemoveListener<int, int>("MSG_LEVEL_BATCH_OVER", BacthOver);
        Messenger.RemoveListener<int, int, int>("MSG_LEVEL_TRIGGER_DONE", BatchStart);
        Messenger.RemoveListener<int, int, int>("MSG_LEVEL_TRIGGER_DONE_SCRIPT", BatchStart);
    }

    public void Init()
    {

    }

    public static MoneyType moneyType;
    public static EnemyBatchState enemyBatchState;
    public static PvpState pvpState;
    public static ChapterState chapterState;
    public static ChangeType changeType;
    public static BuyPointType buyPointType = BuyPointType.Non;
    public static string changeItemName = string.Empty;
    public static ObtainType obtainType;
    /// <summary>
    /// Start time in Time.time seconds. Reports for any state other than Enter send Time.time minus
    /// this value, so callers must set it when a level or mode begins.
    /// </summary>
    public static float recordTime;
    /// <summary>
    /// Set to true once StatisticsSeekTreasure sees a total spend above zero, and never set back to
    /// false here.
    /// </summary>
    public static bool IsPay = false;

    /// <summary>
    /// Every report uses these three fixed keys. Clearing the dictionary before adding matters
    /// because Dictionary.Add throws on a key that is already present.
    /// </summary>
    private static string data1 = "data1";
    private static string data2 = "data2";
    private static string data3 = "data3";

    public static void StatisticsClikButton(string buttonName)
    {
        tables.Clear();
        tables.Add(data1, buttonName);
        Report("regist_button", tables);
    }

    public static void StatisticsMainWindowEnter()
    {
        tables.Clear();
        tables.Add(data1, "mainUI");
        Report("Level_progress", tables);
    }

    public static void StatisticsChapterState(
        ChapterState state, int curLevleId)
    {
        tables.Clear();
        tables.Add(data1, state.ToString());
        tables.Add(data2, curLevleId.ToString());
        // Entering sends "0" as the elapsed time. Any other state sends the seconds since
        // recordTime, e.g. recordTime 12.5 and Time.time 70.0 give "57.5".
        if (state == ChapterState.Enter)
        {
            tables.Add(data3, "0");
        }
        else
        {
            tables.Add(data3, (Time.time - recordTime).ToString());
        }
        Report("Level_progress", tables);
    }

    public static void StatisticsEnemyBatchState(EnemyBatchState state, int curLevleId, int enemyBacth)
    {
        // Looks up the level's id_sta in LevelAttrDB, so curLevleId must exist there. Only values
        // up to 30 are reported; larger ones produce no event.
        int curChapterId = DataCenter.Instance.LevelAttrDB[curLevleId].id_sta;
        if (curChapterId <= 30)
        {
            tables.Clear();
            tables.Add(data1, state.ToString());
            // The batch index is sent one-based: level 1005 with enemyBacth 0 becomes "1005_1".
            tables.Add(data2, curLevleId.ToString() + "_" + (enemyBacth + 1).ToString());
            tables.Add(data3, (Time.time - recordTime).ToString());
            Report("Level_progress2", tables);
        }
    }

    public static void StatisticsEndlessEnemyBatchState(int batch, EnemyBatchState state)
    {
        tables.Clear();
        tables.Add(data1, batch.ToString());
        tables.Add(data2, state.ToString());
        tables.Add(data3, (Time.time - recordTime).ToString());
        Report("unlimited_progress", tables);
    }

    /// <summary>
    /// Uses the same rule as chapter reports, where Enter gives "0", but puts the elapsed time in
    /// data2 and leaves out data3; StatisticsPvpEnter does the same under the PVP event.
    /// </summary>
    public static void StatisticsEndlessEnter(ChapterState state)
    {
        tables.Clear();
        tables.Add(data1, state.ToString());
        if (state == ChapterState.Enter)
        {
            tables.Add(data2, "0");
        }
        else
        {
            tables.Add(data2, (Time.time - recordTime).ToString());
        }
        Report("unlimited_progress", tables);
    }

    public static void StatisticsPvpInfor(PvpState state, int score, int kill, int death)
    {
        tables.Clear();
        tables.Add(data1, state.ToString());
        tables.Add(data2, score.ToString());
        // Kills and deaths are joined into one value, e.g. 7 kills and 2 deaths become "7_2".
        tables.Add(data3, kill.ToString() + "_" + death.ToString());
        Report("PVP", tables);
    }

    public static void StatisticsPvpEnter(ChapterState state)
    {
        tables.Clear();
        tables.Add(data1, state.ToString());
        if (state == ChapterState.Enter)
        {
            tables.Add(data2, "0");
        }
        else
        {
            tables.Add(data2, (Time.time - recordTime).ToString());
        }
        Report("PVP", tables);
    }

    public static void StatisticsSeekTreasure(ChapterState state, int getTreasureCount)
    {
        tables.Clear();
        // CurrencyMgr is queried only while IsPay is still false; once IsPay is true it stays true
        // for later calls.
        if (!IsPay)
        {
            IsPay = CurrencyMgr.Instance.TotalCostRMB > 0 ? true : false;
        }
        tables.Add(data1, state.ToString());
        tables.Add(data2, getTreasureCount.ToString());
        tables.Add(data3, IsPay.ToString());
        Report("Seek_treasure", tables);
    }

    public static void StatisticsBuyGun(string gunName, int curLevel, int gunCount)
    {
        tables.Clear();
        tables.Add(data1, gunName);
        tables.Add(data2, curLevel.ToString());
        tables.Add(data3, gunCount.ToString());
        Report("get_gun", tables);
    }

    public static void StatisticsStrengthGun(string gunName, int strenLevel, StrenghtType type)
    {
        tables.Clear();
        tables.Add(data1, gunName);
        tables.Add(data2, strenLevel.ToString());
        tables.Add(data3, type.ToString());
        Report("strengthen_gun", tables);
    }

    public static void StatisticsUpstartGun(string gunName, int strenLevel, StrenghtType type)
    {
        tables.Clear();
        tables.Add(data1, gunName);
        tables.Add(data2, strenLevel.ToString());
        tables.Add(data3, type.ToString());
        Report("Rising_gun", tables);
    }

    public static void StatisticsBuyPoint(string name, int curLevel)
    {
        tables.Clear();
        tables.Add(data1, name);
        tables.Add(data2, curLevel.ToString());
        // Reads buyPointType, which stays Non unless a caller set it before this call.
        tables.Add(data3, buyPointType.ToString());
        Report("buy_paypoint", tables);
    }

    public static void StatisticsMoneyChange(int num)
    {
        tables.Clear();
        tables.Add(data1, moneyType.ToString());
        tables.Add(data2, num.ToString());
        // For gun purchase, strengthening and rising, the item name is appended, e.g. BuyGun with
        // changeItemName "M4" gives "BuyGun_M4". Other change types send the type name alone.
        if (changeType == ChangeType.BuyGun || changeType == ChangeType.StrenghtGun || changeType == ChangeType.RisingGun)
        {
            tables.Add(data3, changeType.ToString() + "_" + changeItemName);
        }
        else
        {
            tables.Add(data3, changeType.ToString());
        }
        Report("money_change", tables);
        // Resets the context after reporting, so a later money change is not tagged with this
        // cause unless a caller sets it again.
        changeType = ChangeType.None;
    }

    public static void StatisticsItemChange(int id, int num)
    {
        tables.Clear();
        tables.Add(data1, id.ToString());
        tables.Add(data2, num.ToString());
        // Reads changeType but, unlike StatisticsMoneyChange, does not reset it.
        tables.Add(data3, changeType.ToString());
        Report("item_change", tables);
    }

    public static void StatisticsRoleChange(string name, int curid, int num)
    {
        tables.Clear();
        tables.Add(data1, name);
        tables.Add(data2, curid.ToString());
        tables.Add(data3, num.ToString());
        Report("get_character", tables);
    }

    public static void StatisticsGuideChange(int guide)
    {
        tables.Clear();
        tables.Add(data1, guide.ToString());
        Report("guide", tables);
    }

    public static void StatisticsDailytask(string name, int cur, int active)
    {
        tables.Clear();
        tables.Add(data1, name);
        tables.Add(data2, cur.ToString());
        tables.Add(data3, active.ToString());
        Report("daily_task", tables);
    }

    public static void StatisticsActivityButton(string name)
    {
        var currentLevel = LevelPatternMgr.Instance.GetHighestUnlockLevel();
        tables.Clear();
        tables.Add(data1, name);
        // When no level is unlocked, data2 falls back to the string ConstStringTable returns for
        // 0.
        if (currentLevel != null)
            tables.Add(data2, currentLevel.id.ToString());
        else
            tables.Add(data2, ConstStringTable.GetNumIntern(0));

        Report("activity_button", tables);
    }

    public static void StatisticsPayTime(string netType, string payType, string payTime)
    {
        tables.Clear();
        tables.Add(data1, netType);
        tables.Add(data2, payType);
        tables.Add(data3, payTime);
        Report("paytime", tables);
    }

    public static void StatisticsJieKou(string result)
    {
        tables.Clear();
        tables.Add(data1, result);
        Report("JieKou", tables);
    }

    public static void StatisticsCdkey(GoodsFactory.GoodsStandard[] goodsArray)
    {
        tables.Clear();
        StringBuilder content = LuaInterface.StringBuilderCache.Acquire(256);
        // Each good is written as id:number; with both values cast to int, e.g. goods 101 ×3 and
        // 205 ×1 give "101:3;205:1;". An empty array sends an empty string.
        for (int i = 0; i < goodsArray.Length; i++)
        {
            content.Append((int)goodsArray[i].GoodsID);
            content.Append(":");
            content.Append((int)goodsArray[i].Number);
            content.Append(";");
        }
        tables.Add(data1, content.ToString());
        Report("Cdkey", tables);
    }
    /// <summary>
    /// 统计新获得的枪
    /// </summary>
    public static void StatisticsGun(string name)
    {
        var currentLevel = LevelPatternMgr.Instance.GetHighestUnlockLevel();
        tables.Clear();
        tables.Add(data1, name);
        tables.Add(data2, obtainType.ToString());
        if (currentLevel != null)
            tables.Add(data3, currentLevel.id.ToString());
        else
            tables.Add(data3, ConstStringTable.GetNumIntern(0));
        // obtainType is reset before Report, but its name was already copied into data2, so this
        // report still carries it.
        obtainType = ObtainType.None;
        Report("gun", tables);
    }
    /// <summary>
    /// 乱斗模式
    /// </summary>
    /// <param name="levelType">关卡类型</param>
    /// <param name="clearanceType">乱斗模式的胜负</param>
    /// <param name="ownKill">击杀数</param>
	public static void StatisticsLuanDou(LevelType levelType, ClearanceType clearanceType, int ownKill)
    {
        tables.Clear();
        tables.Add(data1, levelType.ToString());
        // Only the melee level type adds the result and the kill count; other level types report
        // data1 alone.
        if (levelType == LevelType.Level_Melee_type)
        {
            tables.Add(data2, clearanceType.ToString());
            tables.Add(data3, ownKill.ToString());
        }
        Report("luandou", tables);
    }

    public static void StatisticsBossChallenge(ChapterState state, int levelID)
    {
        tables.Clear();
        tables.Add(data1, levelID.ToString());
        tables.Add(data2, state.ToString());
        Report("bosschallenge", tables);
    }

    public static void StatistcsPVP_Battle(string model, ChapterState state, string score)
    {
        tables.Clear();
        tables.Add(data1, model);
        tables.Add(data2, state.ToString());
        tables.Add(data3, score);
        Report("pvp_battle", tables);
    }

    public static void StatistcsUI_Exchange(string id, bool isCancle, string where_level)
    {
        tables.Clear();
        tables.Add(data1, id);
        // isCancle false is sent as "yes", and true is sent as "no".
        tables.Add(data2, !isCancle ? "yes" : "no");
        tables.Add(data3, where_level);
        Report("ui_exchange", tables);
    }

    public static void StatistcsClientLog(string des)
    {
        tables.Clear();
        tables.Add(data1, des);
        Report("client_log", tables);
    }

    public static void StatistcsGunking(int win, int payType)
    {
        tables.Clear();
        tables.Add(data1, win.ToString());
        // payType 1, 2 and 3 map to free, diamond and rmb. Any other value adds no data2 entry, so
        // only the win count is sent.
        switch (payType)
        {
            case 1:
                tables.Add(data2, "free");
                break;
            case 2:
                tables.Add(data2, "diamond");
                break;
            case 3:
                tables.Add(data2, "rmb");
                break;
        }
        Report("zhengba", tables);
    }

    public static void StatistcsLottery(string lotteryName)
    {
        tables.Clear();
        tables.Add(data1, lotteryName);
        Report("lottery", tables);
    }

    /// <summary>
    /// Reports a batch Death for the current level, using the message's second argument as the
    /// batch index. The group ID is not used.
    /// </summary>
    void BacthOver(int m_batchGroupID, int key2)
    {
        StatisticsEnemyBatchState(EnemyBatchState.Death, LevelSys.Instance.GetCurLevelID(), key2);
    }

    /// <summary>
    /// Reports a batch Born for the current level, using nFlockID as the batch index. The group ID
    /// and trigger count are not used.
    /// </summary>
    void BatchStart(int nGroupID, int nFlockID, int nTriggerCount)
    {
        StatisticsEnemyBatchState(EnemyBatchState.Born, LevelSys.Instance.GetCurLevelID(), nFlockID);
    }
}
