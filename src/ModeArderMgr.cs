/*
 * Runs the treasure mode screen: loads its prefab, wires its buttons and keeps the selected level
 * and the daily run count on display. After the prefab loads, the caller's callback runs, then
 * handlers are attached and the initial state is shown, with the count refreshed through
 * ModeArderDataMgr. Choosing the treasure entry selects a fixed level and shows the unlocked
 * panel, while the other mode entries clear the level and show the locked panel. Entering battle
 * spends one run or opens a tip offering to play without reward. Exits go through CloseSelf, which
 * detaches handlers and drops the singleton.
 */
using Net;

using rallario;

public class ModeArderMgr
{
    private static ModeArderMgr instance;

    private System.Action OnLoadFinish;

    /// <summary>
    /// True from the start of a load until CloseSelf, so repeated LoadUI calls do not load the
    /// prefab twice.
    /// </summary>
    private bool isExist;

    private UIModeArder caechUI;

    /// <summary>
    /// Level entered by the battle buttons; it is null while a locked mode is chosen.
    /// </summary>
    private LevelAttr curLevelAttr;

    public ModeArderMgr()
    {
    }

    public static ModeArderMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ModeArderMgr();
            }
            return ModeArderMgr.instance;
        }
    }

    public void LoadUI(System.Action finish)
    {
        OnLoadFinish = finish;
        // While the screen is loading or open, a new call only replaces the stored callback, which
        // runs when the pending load finishes.
        if (isExist) return;
        isExist = true;
        UIManager.Instance.LoadUI("UI/Prefab/ModeArder", OnLoadModeArder);
    }

    private void OnLoadModeArder(UIBase obj)
    {
        // The callback runs before this screen is set up; the managers here pass the close method
        // of the screen they come from, so that screen closes only once the new one exists.
        if (OnLoadFinish != null)
        {
            OnLoadFinish();
        }
        caechUI = obj as UIModeArder;
        AddEvent();
        InitUI();
    }

    private void CloseSelf()
    {
        // RemoveEvent dereferences caechUI, so it must run before the reference is cleared below.
        RemoveEvent();
        if (caechUI != null)
        {
            caechUI.Close(20f);
            caechUI = null;
            // Clearing the static instance makes the next Instance call build a new manager with
            // isExist false and no cached UI.
            instance = null;
        }

        isExist = false;
    }

    private void AddEvent()
    {
        UIEventListener.Get(caechUI.btnTreasure.gameObject).onClick += SetLevelAttr;
        UIEventListener.Get(caechUI.btnArder.gameObject).onClick += LockLevel;
        UIEventListener.Get(caechUI.btnGhost.gameObject).onClick += LockLevel;
        UIEventListener.Get(caechUI.btnMelee.gameObject).onClick += LockLevel;
        UIEventListener.Get(caechUI.btnBattle).onClick += GotoBattle;
        UIEventListener.Get(caechUI.btnReady).onClick += GotoReady;
        UIEventListener.Get(caechUI.btnRule).onClick += ShowRule;
        UIEventListener.Get(caechUI.btnDrop).onClick += ShowDrop;
        UIEventListener.Get(caechUI.tipBtnContinue).onClick += NoAwardGotoBattle;
        UIEventListener.Get(caechUI.tipBtnBack).onClick += CloseTip;
        UIEventListener.Get(caechUI.btnTreasureActive).onClick += ShowActivity;
        // Registered here and removed in RemoveEvent, so active-center replies are handled only
        // while this screen is open.
        HttpHelper.HH.AddListener(rallario.CSCmdType.CS_GET_ACTIVE_CENTER_RES, ReceiveActiveCenter);
    }

    private void InitUI()
    {
        // The treasure toggle starts selected, matching the default level chosen below.
        caechUI.btnTreasure.startsActive = true;
        caechUI.btnTreasure.Set(true, true);
        caechUI.top.Awake();
        caechUI.top.SetReturn(ReturnMain);
        if (UIActivityMgr.Instance.IsHaveActive(EnmActiveType.EnmTreasure))
        {
            caechUI.btnTreasureActive.SetActive(true);
        }
        else
        {
            caechUI.btnTreasureActive.SetActive(false);
        }
        // Shows the stored count at once, and the refresh below redraws it after the server time
        // check may have reset it.
        SetAwardCount();
        curLevelAttr = DataCenter.Instance.LevelAttrDB[170101];
        ModeArderDataMgr.Instance.RefreshTreasureCount(SetAwardCount);
        SdkSys.Instance.RequestPush("leisuPush", LevelPatternMgr.Instance.GetNormalLevelID());
    }

    private void RemoveEvent()
    {
        UIEventListener.Get(caechUI.btnTreasure.gameObject).onClick -= SetLevelAttr;
        UIEventListener.Get(caechUI.btnArder.gameObject).onClick -= LockLevel;
        UIEventListener.Get(caechUI.btnGhost.gameObject).onClick -= LockLevel;
        UIEventListener.Get(caechUI.btnMelee.gameObject).onClick -= LockLevel;
        UIEventListener.Get(caechUI.btnBattle).onClick -= GotoBattle;
        UIEventListener.Get(caechUI.btnReady).onClick -= GotoReady;
        UIEventListener.Get(caechUI.btnRule).onClick -= ShowRule;
        UIEventListener.Get(caechUI.btnDrop).onClick -= ShowDrop;
        UIEventListener.Get(caechUI.tipBtnContinue).onClick -= NoAwardGotoBattle;
        UIEventListener.Get(caechUI.tipBtnBack).onClick -= CloseTip;
        UIEventListener.Get(caechUI.btnTreasureActive).onClick -= ShowActivity;
        HttpHelper.HH.RemoveListener(rallario.CSCmdType.CS_GET_ACTIVE_CENTER_RES, ReceiveActiveCenter);
    }

    //点击活动
    private void ShowActivity(UnityEngine.GameObject go)
    {
        SoundMgr.Instance.PlayClip("Click");
        // The reply arrives in ReceiveActiveCenter through the listener added in AddEvent.
        HttpHelper.HH.SendMsg(rallario.CSCmdType.CS_GET_ACTIVE_CENTER_REQ, new CSGetActiveCenterReq() { action_type = 2 }, true);
    }

    private void ReceiveActiveCenter(Message msg)
    {
        if (msg != null)
        {
            CSGetActiveCenterRes res = msg.Body<CSGetActiveCenterRes>();
            if (res != null && res.RetCode == 0)
            {
                OperateCenter.Instance.SetActiveCenter(res, msg.Head.timestamp);
                UIActivityMgr.Instance.SetSimpleActiveMessage(msg);
                // The activity screen gets CloseSelf as its load callback, so this screen closes
                // once that one is up.
                UIActiveMgr.Instance.LoadUI(CloseSelf);
            }
            else if (res != null)
            {
                //网络请求失败则弹出错误提示
                TipMgr.Instance.SetNetTipInfo(res.RetCode);
            }
        }
    }

    private void ReturnMain()
    {
        CloseSelf();
        HallSys.Instance.ShowMainUI(true);
    }

    private void SetAwardCount()
    {
        caechUI.lblCount.text = caechUI.lblCount.text = ConstStringTable.GetNumIntern(ModeArderDataMgr.Instance.GetTreasureCount());
    }

    private void SetLevelAttr(UnityEngine.GameObject go)
    {
        // Same level as the InitUI default; showing Unlock also reveals the rule, drop, ready and
        // battle buttons and the count label, which all sit under it in UIModeArder.
        curLevelAttr = DataCenter.Instance.LevelAttrDB[170101];
        caechUI.unlockGo.SetActive(true);
        caechUI.lockGo.SetActive(false);
        ModeArderDataMgr.Instance.RefreshTreasureCount(SetAwardCount);
    }

    private void LockLevel(UnityEngine.GameObject go)
    {
        // GotoBattle reads curLevelAttr.id, but its button sits under the Unlock object hidden
        // here, so it cannot be clicked while the level is null.
        curLevelAttr = null;
        caechUI.unlockGo.SetActive(false);
        caechUI.lockGo.SetActive(true);
    }

    private void GotoBattle(UnityEngine.GameObject go)
    {
        SoundMgr.Instance.PlayClip("Click");
        // Spends one run; on failure the count is unchanged and the tip offers to play without
        // reward.
        if (ModeArderDataMgr.Instance.UseTreasureCount(1))
        {
            CloseSelf();
            LevelSys.Instance.GotoScene(curLevelAttr.id);
            DataStatistics.recordTime = UnityEngine.Time.time;
            DataStatistics.StatisticsSeekTreasure(ChapterState.Enter, 0);
        }
        else
        {
            caechUI.tipGo.SetActive(true);
        }
    }

    /// <summary>
    /// Reached from the tip's continue button after a failed spend; it enters the same level
    /// without spending a run, and CanGetAward stays false from that failed attempt.
    /// </summary>
    private void NoAwardGotoBattle(UnityEngine.GameObject go)
    {
        SoundMgr.Instance.PlayClip("Click");
        CloseSelf();
        LevelSys.Instance.GotoScene(curLevelAttr.id);
        DataStatistics.recordTime = UnityEngine.Time.time;
        DataStatistics.StatisticsSeekTreasure(ChapterState.Enter, 0);
    }

    private void CloseTip(UnityEngine.GameObject go)
    {
        SoundMgr.Instance.PlayClip("Click");
        caechUI.tipGo.SetActive(false);
    }

    private void ShowRule(UnityEngine.GameObject go)
    {
        SoundMgr.Instance.PlayClip("Click");
          
        caechUI.modeRule.gameObject.SetActive(true);
    }

    private void ShowDrop(UnityEngine.GameObject go)
    {
        SoundMgr.Instance.PlayClip("Click");
        caechUI.dispalyItem.gameObject.SetActive(true);
    }

    private void GotoReady(UnityEngine.GameObject go)
    {
        // The backpack screen gets CloseSelf as its load callback, so this screen closes once that
        // one has loaded.
        SoundMgr.Instance.PlayClip("Click");
        //整理界面
        BackpackMgr.Instance.LoadUI(CloseSelf);
    }
}
