/*
 * Drives the lobby screen for the robot, PVP, melee, gun king and master modes as one lazily
 * created instance. LoadUI starts a chain of asynchronous loads: first the shared level frame,
 * then the common level panel for the mode, then the mode's own info panel, whose callback runs
 * InitUI to fill it and wire handlers. curUIType is set once per open and steers every later
 * switch, and curLevelID holds the level that the battle buttons use. Server replies arrive
 * through HttpHelper listeners registered in AddEvent. CloseSelf removes those listeners before it
 * drops the cached panels.
 */
using System.Collections.Generic;
using rallario;
using Net;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class UIPVPMgr
{
    /// <summary>
    /// Backing field for Instance; created on the first read of Instance and reused for every later
    /// open and close.
    /// </summary>
    private static UIPVPMgr instance;

    /// <summary>
    /// Set when a load chain starts and cleared in CloseSelf; while it is true, LoadUI does not
    /// start a second chain.
    /// </summary>
    private bool isExist = false;
    /// <summary>
    /// Invoked once the shared level frame has loaded, before the mode-specific panels are
    /// requested.
    /// </summary>
    private Action OnLoadFinish;

    /// <summary>
    /// Mode of the current open, set in LoadUI and read by every later switch, including
    /// RemoveEvent, so it must not change while the screen is open.
    /// </summary>
    private UIPVPType curUIType;
    /// <summary>
    /// Only the frame and the panel for curUIType are loaded per open and the other panels stay
    /// null; CloseSelf closes whichever are non-null.
    /// </summary>
    private UIPVPLevel cacheUIPVPLevel;
    private UIECSInfo cacheUIECSInfo;
    private UIMeleeInfo cacheUIMeleeInfo;
    private UIRobotInfo cacheUIRobotInfo;
    private UIBkingInfo cacheUIGunKingInfo;
    private UIMasterInfo cacheUIMasterInfo;

    /// <summary>
    /// Level used for battle entry and by the common panel; SetLevelType replaces it with a random
    /// pick from pvpMaps, and each map button replaces it again.
    /// </summary>
    private int curLevelID;
    private bool IsRamdom = false;
    /// <summary>
    /// Candidate level IDs for the current mode, filled in SetLevelType; the map buttons pass these
    /// same IDs through GetMapLevelID.
    /// </summary>
    private int[] pvpMaps;
    /// <summary>
    /// Decides what GotoAthReward does with a reward-state reply: 1 toggles the award particle
    /// effect, 2 opens the award window.
    /// </summary>
    private int state;//1=红点，2=战绩
    /// <summary>
    /// Shop reply held between GotoHonorShop and OnGetHonor, because the shop window needs both it
    /// and the later honor reply.
    /// </summary>
    private CSQueryShopRes queryShopRes;

    /// <summary>
    /// Handle returned by Timer.Add for the season countdown, kept so that CloseSelf and
    /// BeginCountdown can remove the timer.
    /// </summary>
    private object countDownObj;//倒计时
    /// <summary>
    /// Seconds left in the season; BeginCountdown lowers it by one on each tick.
    /// </summary>
    private int surplusTime;
    /// <summary>
    /// Index of the last clicked melee box. OnScuffleDailyRewardRes reads it to find the box to
    /// mark as claimed, so GetScuffleAward must set it before the reply arrives.
    /// </summary>
    private int curMeleeBoxIndex;//当前乱斗宝箱索引

    public enum UIPVPType
    {
        Robot = 0,
        PVP = 1,
        Melee = 2,
        GunKing = 3,
        Master = 4,
    }

    /// <summary>
    /// Creates the single manager on first access and returns the same one afterwards.
    /// </summary>
    public static UIPVPMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UIPVPMgr();
            }
            return instance;
        }
    }

    /// <summary>
    /// The callback is stored before the isExist check, so a call while the screen is already open
    /// only replaces it and leaves curUIType and the loaded panels unchanged.
    /// </summary>
    public void LoadUI(Action finish, UIPVPType uiType)
    {
        this.OnLoadFinish = finish;
        if (isExist) return;
        isExist = true;
        curUIType = uiType;

        // Starts the chain of frame, then common panel, then mode panel, with each load requested
        // from the previous step's callback.
        LoadUIPVPLevel();
    }

    /// <summary>
    /// Requires the frame to be loaded; cacheUIPVPLevel is null before the first load finishes and
    /// after CloseSelf.
    /// </summary>
    public void RefreshCombat()
    {
        cacheUIPVPLevel.top.RefreshCombat();
    }

    /// <summary>
    /// Closes the shared level panel, the bag UI and both honor windows, then detaches handlers and
    /// closes the cached panels.
    /// </summary>
    private void CloseSelf()
    {
        UILevelCommonMgr.Instance.Close();//关闭平台通用UI
        UIBagCommonMgr.Instance.CloseSelf();
        HonorShopMgr.Instance.Close();
        HonorAwardMgr.Instance.Close();
        // RemoveEvent dereferences cacheUIPVPLevel and the mode panel, so it must run before those
        // fields are set to null below.
        RemoveEvent();
        // Clearing isExist here lets the next LoadUI start a fresh chain.
        isExist = false;
        if (cacheUIPVPLevel != null)
        {
            cacheUIPVPLevel.Close(20f);
            cacheUIPVPLevel = null;
        }
        if (cacheUIECSInfo != null)
        {
            // Only the PVP panel runs a countdown, so its timer is removed together with that
            // panel.
            Timer.Instance.Remove(countDownObj);
            cacheUIECSInfo.Close(20f);
            cacheUIECSInfo = null;
        }
        if (cacheUIMeleeInfo != null)
        {
            cacheUIMeleeInfo.Close(20f);
            cacheUIMeleeInfo = null;
        }
        if (cacheUIRobotInfo != null)
        {
            cacheUIRobotInfo.Close(20f);
            cacheUIRobotInfo = null;
        }
        if (cacheUIGunKingInfo != null)
        {
            cacheUIGunKingInfo.Close(20f);
            cacheUIGunKingInfo = null;
        }
        if (cacheUIMasterInfo != null)
        {
            cacheUIMasterInfo.Close(20f);
            cacheUIMasterInfo = null;
        }
    }

    private void LoadUIPVPLevel()
    {
        UIManager.Instance.LoadUI("UI/Prefab/PVPLevel", OnLoadUIPVPlevel);
    }

    /// <summary>
    /// Runs when the frame prefab is ready; the cast yields null if the loaded object is not a
    /// UIPVPLevel.
    /// </summary>
    private void OnLoadUIPVPlevel(UIBase obj)
    {
        cacheUIPVPLevel = obj as UIPVPLevel;

        // The caller's callback fires as soon as the frame exists, before any mode panel is
        // loaded.
        if (OnLoadFinish != null) OnLoadFinish();

        // Robot and PVP share the same common level type. curLevelID here still holds the previous
        // open's value, or zero on the first open, and SetLevelType replaces it once the common
        // panel is ready.
        switch (curUIType)
        {
            case UIPVPType.Robot:
                UILevelCommonMgr.Instance.LoadUI(LevelType.Level_PVP_Type, curLevelID, SetLevelType);
                break;
            case UIPVPType.PVP:
                UILevelCommonMgr.Instance.LoadUI(LevelType.Level_PVP_Type, curLevelID, SetLevelType);
                break;
            case UIPVPType.Melee:
                UILevelCommonMgr.Instance.LoadUI(LevelType.Level_Melee_type, curLevelID, SetLevelType);
                break;
            case UIPVPType.GunKing:
                UILevelCommonMgr.Instance.LoadUI(LevelType.Level_GunKing_type, curLevelID, SetLevelType);
                break;
            case UIPVPType.Master:
                UILevelCommonMgr.Instance.LoadUI(LevelType.Level_Weapon_Master, curLevelID, SetLevelType);
                break;
        }
    }

    /// <summary>
    /// Picks the mode's level list, requests the matching info panel, then chooses a random
    /// starting level and pushes it to the common panel. The info panel's load callback runs
    /// InitUI, not this method.
    /// </summary>
    private void SetLevelType()
    {
        switch (curUIType)
        {
            case UIPVPType.Robot:
                pvpMaps = new int[] { 160101, 160102, 160103 };
                LoadUIRobotInfo();
                break;
            case UIPVPType.PVP:
                pvpMaps = new int[] { 160101, 160102, 160103 };
                LoadUIECSInfo();
                break;
            case UIPVPType.Melee:
                pvpMaps = new int[] { 160201, 160202, 160203 };
                LoadUIMeleeInfo();
                break;
            case UIPVPType.GunKing:
                pvpMaps = new int[] { 190101, 190201, 190301 };
                LoadUIGunKingInfo();
                break;
            case UIPVPType.Master:
                pvpMaps = new int[] { 200101, 200201, 200301 };
                LoadUIMasterInfo();
                break;
        }
        // Draws from the list assigned in the switch above, so that assignment must stay before
        // this call.
        curLevelID = RamdomLevelID();
        UILevelCommonMgr.Instance.RefreshUIOfPVP(curLevelID);
    }

    private void LoadUIMasterInfo()
    {
        UIManager.Instance.LoadUI("UI/Prefab/MasterInfo", OnLoadUIMasterInfo);
    }

    private void OnLoadUIMasterInfo(UIBase obj)
    {
        // Each mode-panel callback stores its panel and runs InitUI, which needs the frame to be
        // cached already; that holds because this load only starts after the frame's callback.
        cacheUIMasterInfo = obj as UIMasterInfo;
        InitUI();
    }

    private void LoadUIECSInfo()
    {
        UIManager.Instance.LoadUI("UI/Prefab/ECSInfo", OnLoadUIECSInfo);
    }

    private void OnLoadUIECSInfo(UIBase obj)
    {
        cacheUIECSInfo = obj as UIECSInfo;
        InitUI();
    }

    private void LoadUIMeleeInfo()
    {
        UIManager.Instance.LoadUI("UI/Prefab/MeleeInfo", OnLoadUIMeleeInfo);
    }

    private void OnLoadUIMeleeInfo(UIBase obj)
    {
        cacheUIMeleeInfo = obj as UIMeleeInfo;
        InitUI();
    }

    private void LoadUIRobotInfo()
    {
        UIManager.Instance.LoadUI("UI/Prefab/RobotInfo", OnLoadUIRobotInfo);
    }

    private void OnLoadUIRobotInfo(UIBase obj)
    {
        cacheUIRobotInfo = obj as UIRobotInfo;
        InitUI();
    }

    private void LoadUIGunKingInfo()
    {
        UIManager.Instance.LoadUI("UI/Prefab/BKingInfo", OnLoadUIGunKingInfo);
    }

    private void OnLoadUIGunKingInfo(UIBase obj)
    {
        cacheUIGunKingInfo = obj as UIBkingInfo;
        InitUI();
    }

    /// <summary>
    /// Opens the selection screen for this mode, then closes this screen. Gun king and master each
    /// have their own selection screen, and the other modes share one.
    /// </summary>
    private void ReturnSelectMode()
    {
        if (curUIType == UIPVPType.GunKing)
        {
            UIChallengeModeSelectMgr.Instance.LoadUI(null);
        }
        else if (curUIType == UIPVPType.Master)
        {
            ModeArderSelectMgr.Instance.LoadUI(null);
        }
        else
        {
            UIPVPSelectModeMgr.Instance.LoadUI(null);
        }
        CloseSelf();
    }

    private int RamdomLevelID()
    {
        // The int overload of Range excludes the upper bound, so with three levels the index is 0,
        // 1 or 2.
        return pvpMaps[UnityEngine.Random.Range(0, pvpMaps.Length)];
    }

    /// <summary>
    /// Scans every grade and keeps the last one whose band contains the score, where a pointUp of
    /// -1 means no upper bound. Example: with bands [0,99] and [100,-1] and a score of 150, the
    /// first band fails because 99 &lt; 150, and the second passes because 100 ≤ 150 and it has no
    /// cap. Returns null when no band matches.
    /// </summary>
    private PVPGrad GetGrad(int score)
    {
        PVPGrad grad = null;
        List<PVPGrad> list = DataCenter.Instance.PVPGradDB.GetAllList();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].pointDown <= score)
            {
                if (list[i].pointUp == -1)
                {
                    grad = list[i];
                }
                else if (list[i].pointUp >= score)
                {
                    grad = list[i];
                }
            }
        }
        return grad;
    }

    public void RefreshMasterRedDot()
    {
        // Needs the master panel to be loaded; the red dot is active exactly when TaskMgr reports
        // a claimable reward.
        cacheUIMasterInfo.redDot.SetActive(TaskMgr.Instance.CanGetReawrd());//红点

    }

    /// <summary>
    /// Shared setup for every mode once its panel exists. It refreshes the top bar, resets the map
    /// label to the random-map one, fills the mode's data, then wires handlers and the return
    /// button.
    /// </summary>
    private void InitUI()
    {
        cacheUIPVPLevel.top.Awake();

        cacheUIPVPLevel.btnRamdom.Set(true, true);

        // Same label and icon that SelectRamdomMap sets, matching the random level SetLevelType
        // has just picked.
        cacheUIPVPLevel.SetMapName("随机地图");
        cacheUIPVPLevel.SetMapTexture("UI/Texture/mapIconsuijiditu");
        CSQueryMyRankRes.MyRankInfo info = null;
        RankInfo rank = null;
        PVPGrad grad = null;

        switch (curUIType)
        {
            case UIPVPType.Robot:
                break;
            case UIPVPType.PVP:
                info = MatchDataMgr.Instance.GetNetOwnerRankInfo(EnmRankType.EnmRankPvp);
                rank = info.rank_info;
                // The grade comes from the rank score through the band table, and SetRank below
                // reads its icon and name.
                grad = GetGrad(rank.score);
                cacheUIECSInfo.SetAchievement(rank.rank, rank.fight_num, rank.win_rate, rank.mvp_num);
                cacheUIECSInfo.SetRank(grad.gradIcon, grad.gradName, rank.rank, rank.score);
                // Seconds between the season end stamp and the cached server time; for example,
                // 90000 shows as 25 hours, 0 minutes and 0 seconds on the first tick.
                surplusTime = (int)(HallSys.Instance.pvpActiveInfo.end_time_stamp - MatchDataMgr.Instance.ServerTime);
                // Registers BeginCountdown with the timer and keeps the returned handle, so the
                // timer can be removed on close or when time runs out.
                countDownObj = Timer.Instance.Add(1, -1, BeginCountdown);
                SdkSys.Instance.RequestPush("pvpPush", LevelPatternMgr.Instance.GetNormalLevelID());
                // With state 1, the reward-state reply only updates the particle effect and does
                // not open the award window.
                state = 1;
                HttpHelper.HH.SendMsg(CSCmdType.CS_QUERY_REWARD_STATE_REQ, new CSQueryRewardStateReq(), true);
                break;
            case UIPVPType.Melee:
                info = MatchDataMgr.Instance.GetNetOwnerRankInfo(EnmRankType.EnmRankScuffle);
                rank = info.rank_info;
                grad = GetGrad(rank.score);
                cacheUIMeleeInfo.SetAchievement(rank.rank, rank.score, rank.fight_num, rank.mvp_num);
                // The rank score is passed as the day's kill count that decides which boxes can be
                // claimed.
                SetScuffleBoxiesState(rank.score);
                SdkSys.Instance.RequestPush("luandouPush", LevelPatternMgr.Instance.GetNormalLevelID());
                break;
            case UIPVPType.GunKing:
                int winNum = MatchDataMgr.Instance.GunKingRes.win_num;
                // Losses are total games minus wins; for example, 9 games with 7 wins gives 2
                // losses.
                int failNum = MatchDataMgr.Instance.GunKingRes.total_num - winNum;
                // Entry stays open while losses are under 3 and wins are under 10. For example, 7
                // wins and 2 losses allow entry, but a third loss or a tenth win closes it.
                MatchDataMgr.Instance.isEnroll = failNum < 3 && winNum < 10;
                MatchDataMgr.Instance.GunkingWin = winNum;
                MatchDataMgr.Instance.GunkingFaile = failNum;
                cacheUIGunKingInfo.SetScore(winNum, failNum);
                break;
            case UIPVPType.Master:
                RefreshMasterRedDot();
                break;
        }

        // Handlers are wired only after the mode panel has been filled.
        AddEvent();

        cacheUIPVPLevel.top.SetReturn(ReturnSelectMode);
    }

    /// <summary>
    /// Subscribes the frame buttons for every mode, plus the handlers for curUIType. Each
    /// subscription has a matching removal in RemoveEvent, and both lists must be kept in step when
    /// a handler is added.
    /// </summary>
    private void AddEvent()
    {
        // Lets the bag's main-UI close event shut this screen as well.
        UIBagCommonItem.ClosePresentMainUI += CloseSelf;
        UIEventListener.Get(cacheUIPVPLevel.btnRamdom.gameObject).onClick += SelectRamdomMap;
        UIEventListener.Get(cacheUIPVPLevel.btnTen.gameObject).onClick += SelectTenMap;
        UIEventListener.Get(cacheUIPVPLevel.btnDeath.gameObject).onClick += SelectDeathMap;
        UIEventListener.Get(cacheUIPVPLevel.btnBoat.gameObject).onClick += SelectBoatMap;

        switch (curUIType)
        {
            // Robot and Master enter matching straight from GotoBattle. PVP, Melee and GunKing
            // first upload role data and enter matching from OnUpLoadRoleRes.
            case UIPVPType.Robot:
                UILevelCommon.GotoBattle += GotoRobotBattle;
                break;
            case UIPVPType.PVP:
                HttpHelper.HH.AddListener(CSCmdType.CS_QUERY_SHOP_RES, GotoHonorShop);
                HttpHelper.HH.AddListener(CSCmdType.CS_QUERY_REWARD_STATE_RES, GotoAthReward);
                HttpHelper.HH.AddListener(CSCmdType.CS_GET_PLAYER_DATA_RES, OnGetHonor);
                HttpHelper.HH.AddListener(CSCmdType.UPLOAD_ROLE_RES, OnUpLoadRoleRes);
                UIEventListener.Get(cacheUIECSInfo.btnShop).onClick += GotoPVPShop;
                UIEventListener.Get(cacheUIECSInfo.btnAward).onClick += GotoPVPAward;
                UIEventListener.Get(cacheUIECSInfo.btnRank).onClick += GotoPVPRank;
                UILevelCommon.GotoBattle += GotoPVPBattle;
                break;
            case UIPVPType.Melee:
                HttpHelper.HH.AddListener(CSCmdType.UPLOAD_ROLE_RES, OnUpLoadRoleRes);
                HttpHelper.HH.AddListener(CSCmdType.CS_SCUFFLE_DAILY_REWARD_RES, OnScuffleDailyRewardRes);
                HttpHelper.HH.AddListener(CSCmdType.CS_QUERY_RANK_RES, OnQueryRankRes);
                UIEventListener.Get(cacheUIMeleeInfo.btnRank).onClick += GotoMeleeRank;
                UILevelCommon.GotoBattle += GotoMeleeBattle;
                break;
            case UIPVPType.GunKing:
                HttpHelper.HH.AddListener(CSCmdType.UPLOAD_ROLE_RES, OnUpLoadRoleRes);
                UILevelCommon.GotoBattle += GotoGunKingBattle;
                break;
            case UIPVPType.Master:
                UILevelCommon.GotoBattle += GotoMasterBattle;
                UIEventListener.Get(cacheUIMasterInfo.btnTask).onClick += ShowMasterTask;
                break;
        }
    }

    /// <summary>
    /// Must see the same curUIType and cached panels that AddEvent used, or that mode's handlers
    /// stay attached.
    /// </summary>
    private void RemoveEvent()
    {
        UIBagCommonItem.ClosePresentMainUI -= CloseSelf;
        UIEventListener.Get(cacheUIPVPLevel.btnRamdom.gameObject).onClick -= SelectRamdomMap;
        UIEventListener.Get(cacheUIPVPLevel.btnTen.gameObject).onClick -= SelectTenMap;
        UIEventListener.Get(cacheUIPVPLevel.btnDeath.gameObject).onClick -= SelectDeathMap;
        UIEventListener.Get(cacheUIPVPLevel.btnBoat.gameObject).onClick -= SelectBoatMap;
        switch (curUIType)
        {
            case UIPVPType.Robot:
                UILevelCommon.GotoBattle -= GotoRobotBattle;
                break;
            case UIPVPType.PVP:
                UIEventListener.Get(cacheUIECSInfo.btnShop).onClick -= GotoPVPShop;
                UIEventListener.Get(cacheUIECSInfo.btnAward).onClick -= GotoPVPAward;
                UIEventListener.Get(cacheUIECSInfo.btnRank).onClick -= GotoPVPRank;
                HttpHelper.HH.RemoveListener(CSCmdType.CS_QUERY_SHOP_RES, GotoHonorShop);
                HttpHelper.HH.RemoveListener(CSCmdType.CS_QUERY_REWARD_STATE_RES, GotoAthReward);
                HttpHelper.HH.RemoveListener(CSCmdType.CS_GET_PLAYER_DATA_RES, OnGetHonor);
                HttpHelper.HH.RemoveListener(CSCmdType.UPLOAD_ROLE_RES, OnUpLoadRoleRes);
                UILevelCommon.GotoBattle -= GotoPVPBattle;
                break;
            case UIPVPType.Melee:
                UIEventListener.Get(cacheUIMeleeInfo.btnRank).onClick -= GotoMeleeRank;
                HttpHelper.HH.RemoveListener(CSCmdType.UPLOAD_ROLE_RES, OnUpLoadRoleRes);
                HttpHelper.HH.RemoveListener(CSCmdType.CS_SCUFFLE_DAILY_REWARD_RES, OnScuffleDailyRewardRes);
                HttpHelper.HH.RemoveListener(CSCmdType.CS_QUERY_RANK_RES, OnQueryRankRes);
                UILevelCommon.GotoBattle -= GotoMeleeBattle;
                break;
            case UIPVPType.GunKing:
                HttpHelper.HH.RemoveListener(CSCmdType.UPLOAD_ROLE_RES, OnUpLoadRoleRes);
                UILevelCommon.GotoBattle -= GotoGunKingBattle;
                break;
            case UIPVPType.Master:
                UILevelCommon.GotoBattle -= GotoMasterBattle;
                UIEventListener.Get(cacheUIMasterInfo.btnTask).onClick -= ShowMasterTask;
                break;
        }
    }

    private void ShowMasterTask(UnityEngine.GameObject go)
    {
        // Plays the click sound, then opens the achievement window filtered to master tasks.
        SoundMgr.Instance.PlayClip("Click");
        UIAchievementMgr.Instance.LoadUI(null, TaskType.Master);
    }

    private void LoadMatchingUI()
    {
        // CloseSelf is handed to the matching manager as its finish callback, along with the
        // chosen level.
        PVPMatchingMgr.Instance.LoadUI(CloseSelf, curLevelID);
    }

    #region 随机地图选择
    private void SelectRamdomMap(UnityEngine.GameObject go)
    {
        // Draws a fresh random level from the current mode's list and restores the random-map
        // label and icon.
        curLevelID = RamdomLevelID();
        UILevelCommonMgr.Instance.RefreshUIOfPVP(curLevelID);
        cacheUIPVPLevel.SetMapName("随机地图");
        cacheUIPVPLevel.SetMapTexture("UI/Texture/mapIconsuijiditu");
    }
    #endregion

    #region 生死十字点击事件
    private void SelectTenMap(UnityEngine.GameObject go)
    {
        // Each map button passes one level ID per mode, and GetMapLevelID keeps the one for
        // curUIType. The same IDs appear in the lists set in SetLevelType.
        curLevelID = GetMapLevelID(160101, 160201, 190301, 200301);
        UILevelCommonMgr.Instance.RefreshUIOfPVP(curLevelID);
        cacheUIPVPLevel.SetMapName("生死十字");
        cacheUIPVPLevel.SetMapTexture("UI/Texture/mapIconshengsishizi");
    }
    #endregion

    #region 死亡回廊
    private void SelectDeathMap(UnityEngine.GameObject go)
    {
        curLevelID = GetMapLevelID(160102, 160202, 190101, 200101);
        UILevelCommonMgr.Instance.RefreshUIOfPVP(curLevelID);
        cacheUIPVPLevel.SetMapName("死亡回廊");
        cacheUIPVPLevel.SetMapTexture("UI/Texture/mapIconsiwanghuilang");
    }
    #endregion

    #region 运输船地图
    private void SelectBoatMap(UnityEngine.GameObject go)
    {
        curLevelID = GetMapLevelID(160103, 160203, 190201, 200201);
        UILevelCommonMgr.Instance.RefreshUIOfPVP(curLevelID);
        cacheUIPVPLevel.SetMapName("运输船");
        cacheUIPVPLevel.SetMapTexture("UI/Texture/mapIconyunshuchuan");
    }
    #endregion

    #region 不同玩法的地图ID
    /// <summary>
    /// 得到不同玩法的地图ID
    /// </summary>
    private int GetMapLevelID(int robotAndpvp, int melee, int gunking, int master)
    {
        // Robot and PVP share a level ID, and an unrecognised mode keeps the current level.
        switch (curUIType)
        {
            case UIPVPType.Robot:
            case UIPVPType.PVP:
                return robotAndpvp;
            case UIPVPType.Melee:
                return melee;
            case UIPVPType.GunKing:
                return gunking;
            case UIPVPType.Master:
                return master;
            default:
                return curLevelID;
        }
    }
    #endregion

    #region 背景倒计时
    /// <summary>
    /// On each tick, splits the remaining seconds into hours, minutes and seconds, shows them and
    /// counts down by one; at zero or below it shows the end title and removes its own timer.
    /// Example: 3725 gives 3725 / 3600 = 1 hour, (3725 % 3600) / 60 = 2 minutes and 3725 % 60 = 5
    /// seconds.
    /// </summary>
    private void BeginCountdown()
    {
        if (surplusTime <= 0)
        {
            cacheUIECSInfo.SetTimeTitle("赛季已结束");
            Timer.Instance.Remove(countDownObj);
        }
        else
        {
            // Hours are not wrapped at 24, so a long season shows a large hour count.
            string hh = ConstStringTable.GetTimeIntern(surplusTime / 3600);
            string mm = ConstStringTable.GetTimeIntern((surplusTime % 3600) / 60);
            string ss = ConstStringTable.GetTimeIntern(surplusTime % 60);
            string str = hh + ":" + mm + ":" + ss;
            cacheUIECSInfo.SetTime(str);
            surplusTime--;
        }
    }
    #endregion

    #region 军衔商店按钮
    /// <summary>
    /// First step of the shop flow: query the shop, then GotoHonorShop requests honor data, then
    /// OnGetHonor opens the window.
    /// </summary>
    private void GotoPVPShop(UnityEngine.GameObject go)
    {
        CSQueryShopReq msg = new CSQueryShopReq();
        msg.packge_id = 0;
        HttpHelper.HH.SendMsg(CSCmdType.CS_QUERY_SHOP_REQ, msg, true);
    }
    #endregion

    #region 军衔商店返回
    /// <summary>
    /// On success, keeps the shop reply and requests the player's honor data; a non-zero RetCode
    /// shows the network tip and ends the flow.
    /// </summary>
    private void GotoHonorShop(Message message)
    {
        if (message != null)
        {
            queryShopRes = message.Body<CSQueryShopRes>();
            if (queryShopRes != null)
            {
                if (queryShopRes.RetCode == 0)
                {
                    CSGetPlayerDataReq req = new CSGetPlayerDataReq();
                    req.data_type.Add(CSGetPlayerDataReq.DataType.EnmHonor);
                    HttpHelper.HH.SendMsg(CSCmdType.CS_GET_PLAYER_DATA_REQ, req, true);
                }
                else
                {
                    TipMgr.Instance.SetNetTipInfo(queryShopRes.RetCode);
                }
            }
        }
    }

    /// <summary>
    /// Opens the honor shop with the stored shop reply and this honor reply, which relies on
    /// GotoHonorShop having stored queryShopRes first.
    /// </summary>
    private void OnGetHonor(Message message)
    {
        if (message != null)
        {
            CSGetPlayerDataRes res = message.Body<CSGetPlayerDataRes>();
            if (res != null)
            {
                if (res.RetCode == 0)
                {
                    HonorShopMgr.Instance.LoadUI(queryShopRes, res);
                }
                else
                {
                    TipMgr.Instance.SetNetTipInfo(res.RetCode);
                }
            }
        }
    }
    #endregion

    #region 战绩奖励按钮
    private void GotoPVPAward(UnityEngine.GameObject go)
    {
        // State 2 makes the next reward-state reply open the award window instead of only updating
        // the effect.
        state = 2;
        HttpHelper.HH.SendMsg(CSCmdType.CS_QUERY_REWARD_STATE_REQ, new CSQueryRewardStateReq(), true);
    }

    /// <summary>
    /// 刷新奖励的红点显示
    /// </summary>
    public void RefreshPVPAwardDot()
    {
        // Needs the PVP panel to be loaded; only hides the award effect and never shows it.
        cacheUIECSInfo.particleEffect.SetActive(false);//粒子显示
    }

    /// <summary>
    /// Handles both the reward check sent from InitUI and the award button, told apart by state.
    /// With state 1, the effect stays visible only while is_receive is false.
    /// </summary>
    private void GotoAthReward(Message msg)
    {
        if (msg != null)
        {
            CSQueryRewardStateRes res = msg.Body<CSQueryRewardStateRes>();
            if (res != null)
            {
                if (res.RetCode == 0)
                {
                    if (state == 1)
                    {
                        cacheUIECSInfo.particleEffect.SetActive(!res.is_receive);
                    }
                    else if (state == 2)
                    {
                        HonorAwardMgr.Instance.LoadUI(MatchDataMgr.Instance.GetNetBoardData(), res);
                    }
                }
                else
                {
                    TipMgr.Instance.SetNetTipInfo(res.RetCode);
                }
            }
        }
    }
    #endregion

    #region 战绩排行榜按钮
    private void GotoPVPRank(UnityEngine.GameObject go)
    {
        // Opens the score rank window with the board data currently held by MatchDataMgr.
        UIScoreRankMgr.Instance.LoadUI(MatchDataMgr.Instance.GetNetBoardData());
    }
    #endregion

    #region pvp战斗
    /// <summary>
    /// Sends current and spent diamonds and gold in an upload before a PVP match; OnUpLoadRoleRes
    /// then enters the PVP match room.
    /// </summary>
    private void GotoPVPBattle()
    {
        UploadRoleReq msg = new UploadRoleReq();
        msg.cheat_info = new CheatInfo();
        msg.cheat_info.diamonds = (uint)CurrencyMgr.Instance.Diamond;
        msg.cheat_info.gold = (uint)CurrencyMgr.Instance.Gold;
        msg.cheat_info.consume_diamond = (uint)CurrencyMgr.Instance.TotalCostDiamond;
        msg.cheat_info.consume_gold = (uint)CurrencyMgr.Instance.TotalCostGold;
        HttpHelper.HH.SendMsg(CSCmdType.UPLOAD_ROLE_REQ, msg, true);
    }
    #endregion

    #region 乱斗排行榜
    /// <summary>
    /// Requests entries 1 to 100 of rank type 3, the only type for which OnQueryRankRes opens a
    /// window.
    /// </summary>
    private void GotoMeleeRank(UnityEngine.GameObject go)
    {
        CSQueryRankReq msg = new CSQueryRankReq();
        msg.rank_type = 3;
        msg.start = 1;
        msg.end = 100;
        HttpHelper.HH.SendMsg(CSCmdType.CS_QUERY_RANK_REQ, msg, true);
    }
    #endregion

    #region 乱斗排行返回
    /// <summary>
    /// On success, records the header timestamp as server time and stores the board before choosing
    /// a window. Only rank type 3 opens the melee board; other types are stored and nothing is
    /// opened.
    /// </summary>
    private void OnQueryRankRes(Message msg)
    {
        if (msg != null)
        {
            CSQueryRankRes res = msg.Body<CSQueryRankRes>();
            if (res != null)
            {
                if (res.RetCode == 0)
                {
                    MatchDataMgr.Instance.ServerTime = msg.Head.timestamp;
                    MatchDataMgr.Instance.SetNetBoard(res);
                    int rankType = (int)res.rank_type;
                    switch (rankType)
                    {
                        case 3://乱斗
                            MatchDataMgr.Instance.SetMatchType(MatchDataMgr.MatchType.Melee);
                            UIMeleeRankMgr.Instance.LoadUI(res);
                            break;
                    }
                }
                else
                {
                    TipMgr.Instance.SetNetTipInfo(res.RetCode);
                }
            }
        }
    }
    #endregion

    #region 乱斗战斗
    /// <summary>
    /// Same upload as the PVP path; the melee room is entered from OnUpLoadRoleRes.
    /// </summary>
    private void GotoMeleeBattle()
    {
        UploadRoleReq msg = new UploadRoleReq();
        msg.cheat_info = new CheatInfo();
        msg.cheat_info.diamonds = (uint)CurrencyMgr.Instance.Diamond;
        msg.cheat_info.gold = (uint)CurrencyMgr.Instance.Gold;
        msg.cheat_info.consume_diamond = (uint)CurrencyMgr.Instance.TotalCostDiamond;
        msg.cheat_info.consume_gold = (uint)CurrencyMgr.Instance.TotalCostGold;
        HttpHelper.HH.SendMsg(CSCmdType.UPLOAD_ROLE_REQ, msg, true);
    }
    #endregion

    #region 乱斗宝箱
    /// <summary>
    /// Updates each box view from the cached box list. Claimed boxes (state 1) lose their text and
    /// effect, and the others show their kill target and become claimable once dayKill reaches it.
    /// Nothing changes when no box data is cached, and meleeBoxArray needs at least as many entries
    /// as box_info_list.
    /// </summary>
    private void SetScuffleBoxiesState(int dayKill)
    {
        CSQueryScuffleBoxRes res = MatchDataMgr.Instance.ScuffleBoxRes;
        if (res != null)
        {
            int count = res.box_info_list.Count;
            for (int i = 0; i < count; i++)
            {
                // The index is stored on the box so that the click handlers can find its entry in
                // box_info_list.
                cacheUIMeleeInfo.meleeBoxArray[i].ID = i;
                if (res.box_info_list[i].state == 1)
                {
                    cacheUIMeleeInfo.meleeBoxArray[i].SetDes(string.Empty);
                    cacheUIMeleeInfo.meleeBoxArray[i].EnableSpr(true);
                    cacheUIMeleeInfo.meleeBoxArray[i].effect.gameObject.SetActive(false);
                }
                else
                {
                    cacheUIMeleeInfo.meleeBoxArray[i].SetDes("杀敌" + res.box_info_list[i].kill_num + "人");
                    cacheUIMeleeInfo.meleeBoxArray[i].EnableSpr(false);
                    // Example: with a target of 20 and dayKill of 25, the effect shows and a click
                    // claims the box; with dayKill of 15, a click only previews the rewards.
                    if (dayKill >= res.box_info_list[i].kill_num)
                    {
                        cacheUIMeleeInfo.meleeBoxArray[i].effect.gameObject.SetActive(true);
                        // Plain assignment replaces any earlier click handler, so repeated calls
                        // do not stack handlers on a box.
                        UIEventListener.Get(cacheUIMeleeInfo.meleeBoxArray[i].btnSelf).onClick = GetScuffleAward;
                    }
                    else
                    {
                        cacheUIMeleeInfo.meleeBoxArray[i].effect.gameObject.SetActive(false);
                        UIEventListener.Get(cacheUIMeleeInfo.meleeBoxArray[i].btnSelf).onClick = LookAtScuffleAward;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 查看宝箱
    /// </summary>
    /// <param name="go"></param>
    private void LookAtScuffleAward(UnityEngine.GameObject go)
    {
        // Builds the goods list from the clicked box's configured goods and shows it in view-only
        // mode, so nothing is added.
        curMeleeBoxIndex = go.GetComponent<UIMeleeBox>().ID;
        CSQueryScuffleBoxRes res = MatchDataMgr.Instance.ScuffleBoxRes;
        GoodsFactory.GoodsStandard[] good = new GoodsFactory.GoodsStandard[res.box_info_list[curMeleeBoxIndex].goods_info_list.Count];
        for (int i = 0; i < good.Length; i++)
        {
            good[i] = new GoodsFactory.GoodsStandard();
            good[i].GoodsID = res.box_info_list[curMeleeBoxIndex].goods_info_list[i].goods_id;
            good[i].GoodsType = (GoodsFactory.Types)res.box_info_list[curMeleeBoxIndex].goods_info_list[i].goods_type;
            good[i].Number = res.box_info_list[curMeleeBoxIndex].goods_info_list[i].goods_num;
        }
        UIRewardMgr.Instance.LoadUIByReward(good, null, false, "乱斗宝箱", UIRewardMgr.ShowState.ViewReward);
    }

    /// <summary>
    /// 获得宝箱
    /// </summary>
    /// <param name="go"></param>
    private void GetScuffleAward(UnityEngine.GameObject go)
    {
        // Sends the box's box_order from the cached list, and keeps the index for the reply
        // handler.
        curMeleeBoxIndex = go.GetComponent<UIMeleeBox>().ID;
        CSQueryScuffleBoxRes res = MatchDataMgr.Instance.ScuffleBoxRes;
        CSScuffleDailyRewardReq msg = new CSScuffleDailyRewardReq();
        msg.box_order = res.box_info_list[curMeleeBoxIndex].box_order;
        HttpHelper.HH.SendMsg(CSCmdType.CS_SCUFFLE_DAILY_REWARD_REQ, msg, true);
    }

    /// <summary>
    /// 获得宝箱返回
    /// </summary>
    /// <param name="msg"></param>
    private void OnScuffleDailyRewardRes(Message msg)
    {
        // On success, marks the box at curMeleeBoxIndex as claimed, converts the returned goods,
        // passes them to GoodsFactory.AddGoods and shows them in get mode.
        if (msg != null)
        {
            CSScuffleDailyRewardRes res = msg.Body<CSScuffleDailyRewardRes>();
            if (res != null)
            {
                if (res.RetCode == 0)
                {
                    cacheUIMeleeInfo.meleeBoxArray[curMeleeBoxIndex].SetDes(string.Empty);
                    cacheUIMeleeInfo.meleeBoxArray[curMeleeBoxIndex].EnableSpr(true);
                    cacheUIMeleeInfo.meleeBoxArray[curMeleeBoxIndex].effect.gameObject.SetActive(false);
                    GoodsFactory.GoodsStandard[] good = new GoodsFactory.GoodsStandard[res.goods_info_list.Count];
                    for (int i = 0; i < good.Length; i++)
                    {
                        good[i] = new GoodsFactory.GoodsStandard();
                        good[i].GoodsID = res.goods_info_list[i].goods_id;
                        good[i].GoodsType = (GoodsFactory.Types)res.goods_info_list[i].goods_type;
                        good[i].Number = res.goods_info_list[i].goods_num;
                    }
                    GoodsFactory.AddGoods(good);
                    UIRewardMgr.Instance.LoadUIByReward(good, null, true, "乱斗宝箱", UIRewardMgr.ShowState.Get);
                }
                else
                {
                    TipMgr.Instance.SetNetTipInfo(res.RetCode);
                }
            }
        }
    }
    #endregion

    #region 战车对战
    private void GotoRobotBattle()
    {
        // Robot entry skips the role upload and goes straight to matching with the current level.
        MatchDataMgr.Instance.EnterMatchRoom(MatchDataMgr.MatchType.Robot, curLevelID, LoadMatchingUI);//进入匹配房间
    }
    #endregion

    #region 战斗守卫
    private void GotoMasterBattle()
    {
        // Master entry also goes straight to matching, with no role upload.
        MatchDataMgr.Instance.EnterMatchRoom(MatchDataMgr.MatchType.Master, curLevelID, LoadMatchingUI);//进入匹配房间
    }
    #endregion

    #region 角色数据上报返回
    /// <summary>
    /// Shared reply for the role upload of PVP, Melee and GunKing; on success it enters the match
    /// room for curUIType with curLevelID. Robot and Master have no case here because they never
    /// upload.
    /// </summary>
    private void OnUpLoadRoleRes(Message msg)
    {
        if (msg != null)
        {
            UploadRoleRes res = msg.Body<UploadRoleRes>();
            if (res != null)
            {
                if (res.RetCode == 0)
                {
                    switch (curUIType)
                    {
                        case UIPVPType.PVP:
                            MatchDataMgr.Instance.EnterMatchRoom(MatchDataMgr.MatchType.PVP, curLevelID, LoadMatchingUI);//进入匹配房间
                            break;
                        case UIPVPType.Melee:
                            MatchDataMgr.Instance.EnterMatchRoom(MatchDataMgr.MatchType.Melee, curLevelID, LoadMatchingUI);//进入匹配房间
                            break;
                        case UIPVPType.GunKing:
                            MatchDataMgr.Instance.EnterMatchRoom(MatchDataMgr.MatchType.GunKing, curLevelID, LoadMatchingUI);//进入匹配房间
                            break;
                    }
                }
                else
                {
                    TipMgr.Instance.SetNetTipInfo(res.RetCode);
                }
            }
        }
    }
    #endregion

    #region 枪王挑战赛
    private void GotoGunKingBattle()
    {
        // Same upload as the PVP path; the gun king room is entered from OnUpLoadRoleRes.
        UploadRoleReq msg = new UploadRoleReq();
        msg.cheat_info = new CheatInfo();
        msg.cheat_info.diamonds = (uint)CurrencyMgr.Instance.Diamond;
        msg.cheat_info.gold = (uint)CurrencyMgr.Instance.Gold;
        msg.cheat_info.consume_diamond = (uint)CurrencyMgr.Instance.TotalCostDiamond;
        msg.cheat_info.consume_gold = (uint)CurrencyMgr.Instance.TotalCostGold;
        HttpHelper.HH.SendMsg(CSCmdType.UPLOAD_ROLE_REQ, msg, true);
    }
    #endregion
}
