/// <summary>
/// Runs the mode selection screen that leads either to the treasure level screen or to the ranked
/// match screen. LoadUI guards against loading twice. Once the prefab is loaded, it runs the
/// caller's callback, sets the return button and attaches button handlers. Each destination is
/// loaded with CloseSelf as its callback, so this screen stays until the next one is ready;
/// CloseSelf detaches handlers and clears the singleton.
/// </summary>
public class ModeArderSelectMgr
{
    private static ModeArderSelectMgr instance;

    private System.Action OnLoadFinish;

    private bool isExist;

    private UIModeArderSelect cacheUI;

    public ModeArderSelectMgr()
    {
    }

    public static ModeArderSelectMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ModeArderSelectMgr();
            }
            return ModeArderSelectMgr.instance;
        }
    }

    public void LoadUI(System.Action finish)
    {
        OnLoadFinish = finish;
        // Repeat calls while loading or open only replace the pending callback.
        if (isExist) return;
        isExist = true;
        UIManager.Instance.LoadUI("UI/Prefab/ModeArderSelect", OnLoadUI);
    }

    private void OnLoadUI(UIBase obj)
    {
        if (OnLoadFinish != null)
        {
            OnLoadFinish();
        }

        cacheUI = obj as UIModeArderSelect;
        SetTop();
        AddEvent();
    }

    private void AddEvent()
    {
        UIEventListener.Get(cacheUI.btnTreasure.gameObject).onClick += GotoTreasureMode;
        UIEventListener.Get(cacheUI.btnArder.gameObject).onClick += GotoArderMode;
        UIEventListener.Get(cacheUI.btnGhost.gameObject).onClick += GotoGhostMode;
    }

    private void RemoveEvent()
    {
        UIEventListener.Get(cacheUI.btnTreasure.gameObject).onClick -= GotoTreasureMode;
        UIEventListener.Get(cacheUI.btnArder.gameObject).onClick -= GotoArderMode;
        UIEventListener.Get(cacheUI.btnGhost.gameObject).onClick -= GotoGhostMode;
    }

    private void GotoTreasureMode(UnityEngine.GameObject go)
    {
        SoundMgr.Instance.PlayClip("Click");
        // UIArderMgr runs CloseSelf once its own prefab has loaded, which closes this screen.
        UIArderMgr.Instance.LoadUI(CloseSelf, UIArderMgr.UIArderType.Treasure);
    }

    private void GotoArderMode(UnityEngine.GameObject go)
    {
        // Nothing happens when IsModeUnLock returns false; otherwise the match type is set before
        // the match screen loads.
        if (LevelTypeMgr.IsModeUnLock(LevelType.Level_Treasure_Type, true))
        {
            MatchDataMgr.Instance.SetMatchType(MatchDataMgr.MatchType.Master);
            UIPVPMgr.Instance.LoadUI(CloseSelf, UIPVPMgr.UIPVPType.Master);
        }
    }

    private void GotoGhostMode(UnityEngine.GameObject go)
    {
        // This entry only shows a "not open yet" tip.
        TipMgr.Instance.setTipInfo("暂未开启，敬请期待！");
    }

    private void SetTop()
    {
        cacheUI.top.Awake();
        cacheUI.top.SetReturn(ReturnMain);
    }

    private void ReturnMain()
    {
        CloseSelf();
        HallSys.Instance.ShowMainUI(true);
    }

    private void CloseSelf()
    {
        // RemoveEvent reads cacheUI, so it runs before the reference is cleared.
        RemoveEvent();
        if (cacheUI != null)
        {
            cacheUI.Close(20f);
            cacheUI = null;
            instance = null;
        }
        isExist = false;
    }
}
