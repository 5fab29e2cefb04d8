/*
 * Opens and closes the endless-mode lobby screen through a lazily created instance. LoadUI stores
 * a completion callback, and optionally a rank response, then asks UIManager to load the prefab.
 * OnLoadEndless runs the callback and reads the saved entry wave. It then shows the ranked score,
 * hooks the battle-start, close, rank and data-update events, opens the shared level panel and
 * sets the achievement red dot. CloseSelf unhooks those events and closes the screen and its
 * companion panels; StartEndless logs statistics, enters the scene and closes the screen.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class EndlessMgr
{
    private static EndlessMgr instance;
    private UIEndless endless;
    private Action OnLoadFinish;
    /// <summary>
    /// True from LoadUI until CloseSelf; it blocks a second load while the screen is open or
    /// loading.
    /// </summary>
    private bool isExist;
    protected StorageModel LocalScore;                         // locak save score
    protected StorageModel EnterWave;                // save wave
    protected int enterWave;                         // wave num
    /// <summary>
    /// Rank response shown in the high-score label and passed to the rank screen; a LoadUI call
    /// without one keeps the previous value.
    /// </summary>
    private rallario.CSQueryRankRes rankRes;

    public static EndlessMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new EndlessMgr();
            }
            return instance;
        }
    }

    public void LoadUI(Action finish)
    {
        OnLoadFinish = finish;
        // A repeat call while the screen is open only replaces the callback, and nothing runs it
        // because OnLoadEndless does not fire again.
        if (isExist)
        {
            return;
        }
        isExist = true;
        UIManager.Instance.LoadUI("UI/Prefab/Endless", OnLoadEndless);
    }

    public void LoadUI(Action finish,rallario.CSQueryRankRes res)
    {
        OnLoadFinish = finish;
        // rankRes is set before the guard, so a repeat call still updates the data ShowRank passes
        // on.
        rankRes = res;
        if (isExist)
        {
            return;
        }
        isExist = true;
        UIManager.Instance.LoadUI("UI/Prefab/Endless", OnLoadEndless);
    }


    private void OnLoadEndless(UIBase obj)
    {
        endless = obj as UIEndless;
        // The callback runs before the listeners and panels are set up.
        if (OnLoadFinish != null)
        {
            OnLoadFinish.Invoke();
        }
        EnterWave = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_Enter_Wave);
        // An empty slot reads as 0 here.
        enterWave = !string.IsNullOrEmpty(EnterWave.SaveValue) ? int.Parse(EnterWave.SaveValue) : 0;
        if (rankRes != null)
        {
            endless.max.text = rankRes.my_rank.score.ToString("F0");
        }
        // Each subscription here is undone in RemoveListener, which CloseSelf calls only while
        // endless is set.
        AddListener();

        endless.uitop.SetReturn(ReturnSelectMode);

        UILevelCommonMgr.Instance.LoadUI(LevelType.Level_Endless_Type, 140101, null);
        UpdateRedDot();
    }

    private void AddListener()
    {
        UILevelCommon.GotoBattle += StartEndless;
        UIBagCommonItem.ClosePresentMainUI += CloseSelf;
        UIEventListener.Get(endless.btnRank).onClick += ShowRank;
        Messenger.AddListener("MSG_DATA_UPDATE", OnDataUpdate);
    }

    private void ShowRank(GameObject go)
    {
        UIRankMgr.Instance.LoadUI(rankRes);
    }

    private void RemoveListener()
    {
        UILevelCommon.GotoBattle -= StartEndless;
        UIBagCommonItem.ClosePresentMainUI -= CloseSelf;
        UIEventListener.Get(endless.btnRank).onClick -= ShowRank;
        Messenger.RemoveListener("MSG_DATA_UPDATE", OnDataUpdate);
    }

    public void OnDataUpdate()
    {
        UpdateRedDot();
    }

    public void UpdateRedDot()
    {
        // The dot shows while TaskMgr.endlessCanget is positive.
        bool isShowRed = TaskMgr.Instance.endlessCanget > 0;
        endless.transform.Find("btnAchieve/Dot").gameObject.SetActive(isShowRed);
    }

    public void Clear()
    {
        // EnterWave is assigned only in OnLoadEndless, so Clear must follow a completed load;
        // LocalScore is null-checked instead.
        EnterWave.Clear();
        if (LocalScore != null)
        {
            LocalScore.Clear();
        }
    }

    private void ReturnSelectMode()
    {
        UIChallengeModeSelectMgr.Instance.LoadUI(null);
        CloseSelf();
    }

    public void Close()
    {
        CloseSelf();
        HallSys.Instance.ShowMainUI();
    }

    public void CloseSelf()
    {
        // Tying listener removal to endless being set keeps it from running twice for one load.
        if (endless != null)
        {
            RemoveListener();
            endless.Close(20f);
            endless = null;
        }
        // Cleared even if loading never finished, so a fresh LoadUI can proceed.
        isExist = false;
        UIAchievementMgr.Instance.Close();
        UILevelCommonMgr.Instance.Close();
        UIBagCommonMgr.Instance.CloseSelf();
    }

    private void StartEndless()
    {
        // The start time is stored before the enter event is logged.
        DataStatistics.recordTime = Time.time;
        DataStatistics.StatisticsEndlessEnter(ChapterState.Enter);
        SoundMgr.Instance.PlayClip("Click");
        LevelSys.Instance.GotoScene(140101);
        CloseSelf();
    }
    
    public void RefreshCombat()
    {
        // Needs the screen open, since endless is null after CloseSelf.
        endless.uitop.RefreshCombat();
        endless.curPlayer.ChangePlayer(RoleMgr.Instance.EquipRole.GetConfigID(), endless.heroParent.transform, RoleMgr.Instance.EquipRole, 550);
        endless.curPlayer.ChangeGun(GunMgr.Instance.GetEquipGunByType(GunMgr.GunType.Regula).WeaponConfig.weaponModel);
    }
}
