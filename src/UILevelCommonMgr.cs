/*
 * Lazily created singleton that runs one level panel at a time. LoadUI stores the level type and
 * id and asks UIManager to load the prefab. The load callback then fills the UILevelCommon
 * according to the type, wires the weapon slot clicks, subscribes to messages and applies the
 * mode's gun locks. The public Refresh and Show methods use the loaded panel directly, so they
 * need that callback to have run. Close shuts the panel, clears the guard and unsubscribes, so a
 * later LoadUI works again.
 */
using UnityEngine;

public class UILevelCommonMgr
{
    /// <summary>
    /// Replaced on every LoadUI call. The load callback runs it before the panel is filled.
    /// </summary>
    public System.Action LoadFinish;
    private static UILevelCommonMgr instance;
    public static UILevelCommonMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UILevelCommonMgr();
            }
            return instance;
        }
    }

    public LevelType curType{get;private set;}

    UILevelCommon common;
    /// <summary>
    /// True from LoadUI until Close. A second LoadUI in that window returns without loading or
    /// changing the level.
    /// </summary>
    bool isExist = false;
    int curLevel;

    public void LoadUI(LevelType type, int levelID, System.Action finish = null)
    {
        if (isExist)
        {
            return;
        }
        isExist = true;
        LoadFinish = finish;
        curLevel = levelID;
        curType = type;
        UIManager.Instance.LoadUI("UI/Prefab/StoryCommon", OnLoadLevelCommon);
    }

    /// <summary>
    /// Runs LoadFinish first, then the refreshes, so the callback sees an unfilled panel.
    /// </summary>
    void OnLoadLevelCommon(UIBase obj)
    {
        common = obj as UILevelCommon;

        if (LoadFinish != null)
        {
            LoadFinish();
        }

        common.RefreshRoleInfo();
        common.RefreshWeaponInfo();

        if (curType == LevelType.Level_Normal_Type)
        {
            common.RefreshTaskInfo(curLevel);
            common.RefreshRewardInfo(curLevel);
            RefreshVIPState();
            common.NeedShowFight(curLevel);
            // Broadcasts after the normal-level refreshes are done, with the message name as its
            // payload.
            Messenger.Broadcast<string>("MSG_LOAD_LEVEL_FINISH", "MSG_LOAD_LEVEL_FINISH");
            
        } else if (curType == LevelType.Level_PVP_Type || curType == LevelType.Level_Melee_type || curType == LevelType.Level_GunKing_type)
        {
            common.RefreshPVPTask(curLevel);
            // Practice matches (match type None) show a no-reward text instead of the drop items.
            // The start sprite is then swapped.
            if (MatchDataMgr.Instance.GetMatchType() == MatchDataMgr.MatchType.None)
            {
                common.RefreshStringReward("练习模式下无奖励");
            }
            else
            {
                common.RefreshRewardInfo(curLevel);
            }
            common.sprStart.spriteName = "kaishipipei";
        }else if (curType == LevelType.Level_Endless_Type || curType == LevelType.Level_Boss_type || curType == LevelType.Level_Treasure_Type)
        {
            common.RefreshPVPTask(curLevel);
            common.RefreshRewardInfo(curLevel);
        }else if (curType == LevelType.Level_Weapon_Master)
        {
            common.RefreshPVPTask(curLevel);
            common.RefreshStringReward("武器大师模式下根据击杀数掉落奖励");
        }

        //显示相应的武器界面
        for (int i = 0; i < 4; i++)
        {
            // Slot clicks land on the weaponTypeN nodes, and ShowWeaponStorage dispatches on those
            // names.
            UIEventListener.Get(common.forbidUsing[i].transform.parent.gameObject).onClick = ShowWeaponStorage;
        }
        //添加事件监听
        AddListener();

        // Lock entry j applies to slot j - 1, and index 0 is skipped. Example: lockArray[2] == 1
        // shows slot 1's lock sprite.
        int[] lockArray=GetLockGunArray((int)curType);
        for (int j = 1; j < lockArray.Length; j++)
        {
            if (j - 1 < common.forbidUsing.Length)
            {
                common.forbidUsing[j - 1].SetActive(lockArray[j] == 1);
            }
        }

        // Must run after the lock loop because it reads each lock sprite's activeSelf. Only
        // equipped, unlocked slots show their change marker.
        for (int i = 0; i < 4; i++)
        {
            if (GunMgr.Instance.EquipGun.ContainsKey(i + 1))
            {
                common.changeItems[i].SetActive(!common.forbidUsing[i].activeSelf);
            }
        }
    }

    /// <summary>
    /// Returns five entries, and index 0 is never set. When the mode rule lookup yields null, every
    /// entry stays 0 and no slot is locked.
    /// </summary>
    public int[] GetLockGunArray(int type)
    {
        int[] lockArray = new int[5];

        ModeRule lockArr = DataCenter.Instance.ModeRuleDB[type];
        if (lockArr != null)
        {
            lockArray[1] = lockArr.lockRegula;
            lockArray[2] = lockArr.lockGravity;
            lockArray[3] = lockArr.lockExperiment;
            lockArray[4] = lockArr.lockSnipe;
        }
        return lockArray;
    }

    /// <summary>
    /// Opens the bag tab that matches the clicked slot node's name. Any other name does nothing.
    /// </summary>
    void ShowWeaponStorage(GameObject go)
    {
        if (go.name.Equals("weaponType1"))
        {
            UIBagCommonMgr.Instance.LoadUIFromRight(UIBagCommonMgr.ShowType.Regular);
        }
        else if (go.name.Equals("weaponType2"))
        {
            UIBagCommonMgr.Instance.LoadUIFromRight(UIBagCommonMgr.ShowType.Gravity);
        }
        else if (go.name.Equals("weaponType3"))
        {
            UIBagCommonMgr.Instance.LoadUIFromRight(UIBagCommonMgr.ShowType.Experiment);
        }
        else if (go.name.Equals("weaponType4"))
        {
            UIBagCommonMgr.Instance.LoadUIFromRight(UIBagCommonMgr.ShowType.Sniper);
        }
    }

    /// <summary>
    /// Unsubscribes even when no panel was loaded, and resets isExist so LoadUI can run again.
    /// </summary>
    public void Close()
    {
        if (common != null)
        {            
            common.Close(20f);
            common = null;
        }
        isExist = false;        
        RemoveListener();
    }

    private void AddListener()
    {
        Messenger.AddListener("MSG_DATA_UPDATE", RefreshVIPState);
        Messenger.AddListener<bool>("MSG_CONSUME_UPDATE", OnEquipGun);
    }

    private void RemoveListener()
    {
        Messenger.RemoveListener("MSG_DATA_UPDATE", RefreshVIPState);
        Messenger.RemoveListener<bool>("MSG_CONSUME_UPDATE", OnEquipGun);
    }

    /// <summary>
    /// Refreshes the weapon slots only when the consume message carries true.
    /// </summary>
    private void OnEquipGun(bool result)
    {
        if (result)
        {
            common.RefreshWeaponInfo();
        }
    }

    /// <summary>
    /// Applies to normal levels only: the VIP offer shows to non-VIP users and getVIP to VIP users.
    /// </summary>
    void RefreshVIPState()
    {
        if (curType == LevelType.Level_Normal_Type)
        {
		    common.VIP.SetActive(!UserMgr.Instance.IsVIP());
		    common.getVIP.SetActive(UserMgr.Instance.IsVIP());
        }
    }

    public void RefreshUIOfNormal(int levelID)
    {
        curLevel = levelID;
        common.RefreshTaskInfo(curLevel);
        common.RefreshRewardInfo(curLevel);
        common.NeedShowFight(curLevel);
    }

    /// <summary>
    /// Rewards are refreshed only for match types other than None and Master. Otherwise the current
    /// reward view is left unchanged.
    /// </summary>
    public void RefreshUIOfPVP(int levelID)
    {
        curLevel = levelID;
        common.RefreshPVPTask(curLevel);
        if (MatchDataMgr.Instance.GetMatchType() != MatchDataMgr.MatchType.None && MatchDataMgr.Instance.GetMatchType() != MatchDataMgr.MatchType.Master)
        {
            common.RefreshRewardInfo(curLevel);
        }
    }

    public void RefreshFromBagCommon()
    {
        common.RefreshWeaponInfo();
        common.RefreshRoleInfo();
        if (curType == LevelType.Level_Normal_Type)
        {
            common.NeedShowFight(curLevel);
        }
    }

    public void RefreshUIOfChallenge(int levelID)
    {
        curLevel = levelID;
        common.RefreshTaskInfo(curLevel);
        common.RefreshRewardInfo(curLevel);
        common.RefreshPVPTask(levelID);
    }

    public void RefreshUIOfArder(int levelID)
    {
        curLevel = levelID;
        common.RefreshTaskInfo(curLevel);
        common.RefreshRewardInfo(curLevel);
    }

    /// <summary>
    /// A null or empty reason shows the start button and clears the label. Any other text hides the
    /// button and shows that text.
    /// </summary>
    public void ShowLockInfo(string lockInfo)
    {
        if (string.IsNullOrEmpty(lockInfo))
        {
            common.btnStart.SetActive(true);
            common.lblForBtn.text = string.Empty;
        }
        else
        {
            common.btnStart.SetActive(false);
            common.lblForBtn.text = lockInfo;
        }
    }

    public void CloseToggles()
    {
        for (int i = 0; i < 4; i++)
        {
            common.forbidUsing[i].transform.parent.GetComponent<UIToggle>().Set(false, true);
        }
    }

    public void SetForbidClick(bool state)
    {
        common.forbidClick.SetActive(state);
    }
}
