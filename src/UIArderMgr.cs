/*
 * Runs the level screen reached from mode selection; only the treasure type has behaviour so far.
 * After its prefab loads, it runs the caller's callback and, for treasure, opens the shared level
 * panel through UILevelCommonMgr, whose callback SetLevelType fills the map list, builds the UI
 * and picks a level. The map toggles change curLevelID and tell the shared panel. The panel's
 * static GotoBattle event starts the battle, either spending one daily run or asking to continue
 * without reward. CloseSelf detaches handlers, closes the shared panels and clears the singleton.
 */
using Net;

using rallario;

using UnityEngine;

public class UIArderMgr
{
    public enum UIArderType
    {
        Treasure,
        Arder,
        Ghost,
    }

    private static UIArderMgr instance;

    private System.Action OnLoadFinish;

    private bool isExist;
    private UIArderLevel cacheUI;


    /// <summary>
    /// Set in LoadUI and read by every switch below.
    /// </summary>
    private UIArderType curArderType;

    /// <summary>
    /// Candidate level ids for the random map, set only in SetLevelType.
    /// </summary>
    private int[] arderMaps;

    /// <summary>
    /// Level entered by battle; a new instance holds 0 until SetLevelType picks one.
    /// </summary>
    private int curLevelID;

    public UIArderMgr()
    {
    }

    public static UIArderMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UIArderMgr();
            }
            return UIArderMgr.instance;
        }
    }

    public void LoadUI(System.Action finish, UIArderType type)
    {
        OnLoadFinish = finish;
        // While loading or open, only the callback is replaced and the previous type is kept.
        if (isExist)
            return;

        isExist = true;
        curArderType = type;
        LoadUILevel();
    }

    private void LoadUILevel()
    {
        UIManager.Instance.LoadUI("UI/Prefab/ArderLevel", OnLoadUIPVPlevel);
    }

    private void OnLoadUIPVPlevel(UIBase obj)
    {
        cacheUI = obj as UIArderLevel;

        if (OnLoadFinish != null)
        {
            OnLoadFinish();
        }
        switch (curArderType)
        {
            case UIArderType.Treasure:
                // On a fresh instance curLevelID is still 0 here, and SetLevelType, run as this
                // panel's callback, fills it in.
                UILevelCommonMgr.Instance.LoadUI(LevelType.Level_Treasure_Type, curLevelID, SetLevelType);
                break;
            case UIArderType.Arder:
                break;
            case UIArderType.Ghost:
                break;
        }
        var info = OperateCenter.Instance.GetDuringActive(EnmActiveType.EnmActiveTypeCoolSummer);
        // The ranking button is shown only while GetDuringActive finds that activity running.
        cacheUI.btnRankingList.gameObject.SetActive(info != null);
    }

    public void SetLevelType()
    {
        switch (curArderType)
        {
            case UIArderType.Treasure:
                // With a single entry RamdomLevelID always returns it, because Random.Range(0, 1)
                // on ints excludes the upper bound and so yields 0.
                arderMaps = new int[] { 170102 };
                LoadUITreasureInfo();
                break;
            case UIArderType.Arder:
                break;
            case UIArderType.Ghost:
                break;
        }
        // Picked after InitUI and passed to the shared panel so it shows the chosen level.
        curLevelID = RamdomLevelID();
        UILevelCommonMgr.Instance.RefreshUIOfArder(curLevelID);
    }

    /// <summary>
    /// InitUI runs at once through OnLoadUITreasureInfo, with no loading step in between.
    /// </summary>
    private void LoadUITreasureInfo()
    {
        OnLoadUITreasureInfo();
    }

    private void OnLoadUITreasureInfo()
    {
        InitUI();
    }

    private int RamdomLevelID()
    {
        return arderMaps[Random.Range(0, arderMaps.Length)];
    }

    private void InitUI()
    {
        SetTop();
        // The random toggle starts selected to match the random level picked in SetLevelType.
        cacheUI.btnRandom.Set(true, true);
        cacheUI.lblMapName.text = "随机地图";
        cacheUI.SetMapTexture("UI/Texture/suijiditu");
        switch (curArderType)
        {
            case UIArderType.Treasure:
                ModeArderDataMgr.Instance.RefreshTreasureCount(SetAwardCount);
                break;
            case UIArderType.Arder:
                break;
            case UIArderType.Ghost:
                break;
        }
        AddEvent();
    }

    private void AddEvent()
    {
        // Both static events must be removed in RemoveEvent, or they would keep calling into this
        // manager after CloseSelf.
        UIBagCommonItem.ClosePresentMainUI += CloseSelf;
        UIEventListener.Get(cacheUI.btnRandom.gameObject).onClick += SelectRamdomMap;
        UIEventListener.Get(cacheUI.btnGround.gameObject).onClick += SelectGroundMap;
        UIEventListener.Get(cacheUI.btnSwimming.gameObject).onClick += SelectSwimmingMap;
        UIEventListener.Get(cacheUI.btnRankingList).onClick += ShowRankingList;
        switch (curArderType)
        {
            case UIArderType.Treasure:
                //进入游戏
                UILevelCommon.GotoBattle += GotoTreasureBattle;
                break;
        }
    }

    private void RemoveEvent()
    {
        UIBagCommonItem.ClosePresentMainUI -= CloseSelf;
        UIEventListener.Get(cacheUI.btnRandom.gameObject).onClick -= SelectRamdomMap;
        UIEventListener.Get(cacheUI.btnGround.gameObject).onClick -= SelectGroundMap;
        UIEventListener.Get(cacheUI.btnSwimming.gameObject).onClick -= SelectSwimmingMap;
        UIEventListener.Get(cacheUI.btnRankingList).onClick -= ShowRankingList;
        switch (curArderType)
        {
            case UIArderType.Treasure:
                UILevelCommon.GotoBattle -= GotoTreasureBattle;
                break;
        }

    }

    //夺宝进入游戏
    private void GotoTreasureBattle()
    {
        SoundMgr.Instance.PlayClip("Click");
        // On failure the count stays unchanged and a confirm dialog asks whether to play without
        // reward.
        if (ModeArderDataMgr.Instance.UseTreasureCount(1))
        {
            CloseSelf();
            LevelSys.Instance.GotoScene(curLevelID);
            DataStatistics.recordTime = UnityEngine.Time.time;
            DataStatistics.StatisticsSeekTreasure(ChapterState.Enter, 0);
        }
        else
        {
            // The click handler is set before the dialog loads, so its confirm button runs
            // NoAwardGotoBattle.
            UIBuyConfirmMgr.Instance.OnClickCall = NoAwardGotoBattle;
            UIBuyConfirmMgr.Instance.LoadUI("今日剩余奖励次数为0，将不再获得任何奖励，是否继续游戏？");
        }
    }

    private void NoAwardGotoBattle(UnityEngine.GameObject go)
    {
        SoundMgr.Instance.PlayClip("Click");
        CloseSelf();
        LevelSys.Instance.GotoScene(curLevelID);
        DataStatistics.recordTime = UnityEngine.Time.time;
        DataStatistics.StatisticsSeekTreasure(ChapterState.Enter, 0);
        // The confirm dialog is closed here too, after the scene change has started.
        UIBuyConfirmMgr.Instance.CloseSelf();
    }

    private void SetAwardCount()
    {
        // Called by RefreshTreasureCount after the server time check, whether or not the count was
        // reset.
        cacheUI.lblCount.text = ConstStringTable.GetNumIntern(ModeArderDataMgr.Instance.GetTreasureCount());
    }

    private void SelectRamdomMap(UnityEngine.GameObject go)
    {
        // Each click rerolls the level; with one candidate it is always the same id.
        curLevelID = RamdomLevelID();
        UILevelCommonMgr.Instance.RefreshUIOfArder(curLevelID);
        cacheUI.lblMapName.text = "随机地图";
        cacheUI.SetMapTexture("UI/Texture/suijiditu");
    }

    private void SelectGroundMap(UnityEngine.GameObject go)
    {
        curLevelID = 170101;
        UILevelCommonMgr.Instance.RefreshUIOfArder(curLevelID);
        cacheUI.lblMapName.text = "地铁广场";
        cacheUI.SetMapTexture("UI/Texture/ditieguangchang");
    }

    private void SelectSwimmingMap(UnityEngine.GameObject go)
    {
        curLevelID = 170102;
        UILevelCommonMgr.Instance.RefreshUIOfArder(curLevelID);
        cacheUI.lblMapName.text = "泳池派对";
        cacheUI.SetMapTexture("UI/Texture/xiarichangjing");
    }

    //生成角色名字
    private void OnRandNameCallBack(Message msg)
    {
        if (msg != null)
        {
            rallario.CSRandNameRes res = msg.Body<rallario.CSRandNameRes>();
            if (res != null && res.RetCode == 0)
            {
                //随机名字成功
                POPMgr.POPWindow(POPMgr.POPTYPE.ChangeName, new string[] { res.Name });
            }
            else if (res != null)
            {
                //网络请求失败则弹出错误提示
                TipMgr.Instance.SetNetTipInfo(res.RetCode);
            }
        }
    }

    private void ShowRankingList(GameObject go)
    {
        // Users who are not new fetch ranks; new users instead get a random-name request, which
        // leads to the change-name popup.
        var isHave = !UserMgr.Instance.IsNewUser();
        if (isHave)
        {
            // Each step waits for the previous callback: activity info, then server time, then the
            // player's rank list, then ShowRankList.
            ActiveCoolSummerMgr.Instance.GetActiveInfo(OnActiveInfo);
        }
        else
        {
            // The reply is handled by OnRandNameCallBack, and Sex = 1 is passed as is.
            HttpHelper.HH.SendMsg(CSCmdType.CS_RAND_NAME_REQ, new rallario.CSRandNameReq() { Sex = 1 }, OnRandNameCallBack, false, 5.0f);
        }
    }

    private void OnActiveInfo()
    {
        ActiveCoolSummerMgr.Instance.GetServerTime(OnTime);
    }

    private void OnTime()
    {
        ActiveCoolSummerMgr.Instance.GetMyRankList(OnRankList);
    }

    private void OnRankList()
    {
        ShowRankList(ActiveCoolSummerMgr.Instance.m_rankingInfo);
    }

    private void ShowRankList(rallario.CSQueryRankRes res)
    {
        // The request chain is asynchronous, so the screen may be closed or hidden by the time
        // ranks arrive; in that case nothing is shown.
        if (cacheUI != null && cacheUI.gameObject.activeInHierarchy)
        {
            ActiveIntegralRankMgr.Instance.Show(res);
        }
    }

    //设置返回按钮
    private void SetTop()
    {
        cacheUI.top.Awake();
        cacheUI.top.SetReturn(BackToSelect);
    }

    private void BackToSelect()
    {
        CloseSelf();
        // Reopens selection with a null callback, since this screen is already closed.
        ModeArderSelectMgr.Instance.LoadUI(null);
    }

    private void CloseSelf()
    {
        RemoveEvent();
        // The shared level panel and bag panel are closed together with this screen.
        UILevelCommonMgr.Instance.Close();
        UIBagCommonMgr.Instance.CloseSelf();
        if (cacheUI != null)
        {
            cacheUI.Close(20f);
            cacheUI = null;
            // Dropping the instance makes the next open start with isExist false and a new
            // curLevelID.
            instance = null;
        }
        isExist = false;
    }
}
