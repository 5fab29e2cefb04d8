/*
 * Drives the boss-challenge screen. It loads the view prefab, builds one selectable item per boss
 * level read from the level table, and keeps the labels, lock overlays, difficulty badges and 3D
 * boss preview in step with the selected boss. Loading runs as a chain of callbacks: LoadUI, then
 * OnLoadBossChallenge, then InitUI, then WaitCommonUIInit once the shared level panel is ready;
 * every later handler assumes that chain has finished. Per-boss progress comes from local storage
 * through challengeDataModel. Weekday gating, buying extra attempts with diamonds and entering
 * battle all depend on curBossId and curBossLockLevel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;


public class UIBossChallengeMgr
{
    /// <summary>
    /// Created lazily by Instance on first access. The same object survives closing and reopening,
    /// so CloseSelf has to reset its lists and flags.
    /// </summary>
    private static UIBossChallengeMgr instance;

    private StorageChallengeDataModel challengeDataModel;//挑战本地数据 
    /// <summary>
    /// Holds the record of whichever boss was read most recently, because most methods overwrite
    /// it. GetCurDiff returns its Difficulty, so that result depends on the last call that reloaded
    /// it.
    /// </summary>
    private StorageChallengeData challengeData;//挑战本地数据
    public UIBossChallenge bossChallenge;
    /// <summary>
    /// Filled by InitBossLevelList, one entry per boss level. InitBossItem creates the items in
    /// this same order.
    /// </summary>
    public List<LevelAttr> bossLevelList = new List<LevelAttr>();
    public List<UIBossChallengeItem> bossItemList = new List<UIBossChallengeItem>();
    /// <summary>
    /// Cost entries sorted by id. The list index equals the number of purchases already made, which
    /// GetDiamondCost uses to pick a price.
    /// </summary>
    public List<Cost> costList = new List<Cost>();

    /// <summary>
    /// Stops LoadUI from loading the prefab twice; only CloseSelf clears it.
    /// </summary>
    private bool isExist = false;
    private Action OnLoadFinish;
    
    public UIBoss curBoss;
    public int curBossId;
    /// <summary>
    /// Null when the selected boss can be fought. Otherwise it holds the level whose name
    /// GotoBattle shows: the unlock level still to be cleared, or the boss's own level when the
    /// weekday rule closes it.
    /// </summary>
    public LevelAttr curBossLockLevel = null;//当前boss关卡未解锁提示

    public static UIBossChallengeMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UIBossChallengeMgr();
            }
            return instance;
        }
    }
    public void LoadUI(Action finish)
    {
        // A null argument keeps the callback stored by an earlier call, and that callback then
        // runs again on the next load.
        if (finish != null)
            OnLoadFinish = finish;

        if (isExist)
            return;
        isExist = true;
        UIManager.Instance.LoadUI("UI/Prefab/BossChallenge", OnLoadBossChallenge);
    }
    private void OnLoadBossChallenge(UIBase obj)
    {
        bossChallenge = obj as UIBossChallenge;
        if (OnLoadFinish != null)
        {
            // The callback runs before InitUI, so it sees bossChallenge already set but no boss
            // items yet.
            OnLoadFinish();
        }
        InitUI();
    }
    /// <summary>
    /// UI初始化
    /// </summary>
    private void InitUI()
    {
        // Reloaded on every open. The model must exist before any of the GetLocalData calls below.
        challengeDataModel = LocalStorageMgr.Instance.GetLocalData<StorageChallengeDataModel>(GoodsFactory.Types.TFire_ChallengeData);
        
        bossChallenge.top.Awake();

        // Every open starts on the fixed id 180101, which SetFirstBossTimes also reads. The rest
        // of setup waits until the shared level panel calls WaitCommonUIInit.
        curBossId = 180101;
        UILevelCommonMgr.Instance.LoadUI(LevelType.Level_Boss_type, curBossId,WaitCommonUIInit);

        SdkSys.Instance.RequestPush("bossPush", LevelPatternMgr.Instance.GetNormalLevelID());//推送面板请求
    }
    /// <summary>
    /// 等待公共界面加载完成
    /// </summary>
    void WaitCommonUIInit()
    {
        // Order matters here. The items must exist before AddEvent attaches click handlers to
        // them, and InitFirstBoss creates curBoss, which OnClickBoss later reuses through
        // ChangeModel.
        InitList();
        InitBossItem();
        AddEvent();

        InitFirstBoss();
        UpdateRedDot();
    }

    /// <summary>
    /// 初始化BossItem列表
    /// </summary>
    public void InitBossItem()
    {
        for (int i = 0; i < bossLevelList.Count; i++)
        {
            UIBossChallengeItem item =bossChallenge.CreateAchieveBossItem();

            // Item i takes the id of bossLevelList[i] as its bossType.
            item.bossType = bossLevelList[i].id;
            item.name = "BossItem" + i;
            
            InitBossItemData(item,item.bossType);
        }

        // Runs after all items exist. Because InitUI has already set curBossId, only that boss's
        // difficulty badge can show.
        RefreshDiff();
        bossChallenge.bossItemPrefab.SetActive(false);
        bossChallenge.bossItemGrids.GetComponent<UIGrid>().Reposition();
    }
    /// <summary>
    /// 初始化BossItem单个数据
    /// </summary>
    /// <param name="bossItem"></param>
    /// <param name="bossType"></param>
    public void InitBossItemData(UIBossChallengeItem bossItem,int bossType)
    {
        List<BossChallengeConfig> bossConfigList = DataCenter.Instance.BossChallengeConfigDB.GetAllList();
        // With no stored record, the config with subType 1 is used; otherwise the one whose
        // subType equals the saved Difficulty. If several configs match, the last one in table
        // order wins; if none match, config is left unset. This call also overwrites the shared
        // challengeData field.
        challengeData = challengeDataModel.GetLocalData(bossType);

        foreach (BossChallengeConfig config in bossConfigList)
        {
            if (challengeData == null)
            {
                if (config.bossType == bossType && config.subType == 1)
                {
                    bossItem.config = config;
                    bossItem.sprIcon.spriteName = config.iconName;
                    EnemyAttr enemyconfig = DataCenter.Instance.EnemyAttrDB[config.enemyId];
                    bossItem.lblName.text = enemyconfig.name;
                }
            }
            else
            {
                if (config.bossType == bossType && config.subType == challengeData.Difficulty)
                {
                    bossItem.config = config;
                    bossItem.sprIcon.spriteName = config.iconName;
                    EnemyAttr enemyconfig = DataCenter.Instance.EnemyAttrDB[config.enemyId];
                    bossItem.lblName.text = enemyconfig.name;
                }
            }
        }
        bossItemList.Add(bossItem);
    }
    
    
    /// <summary>
    /// 初始化界面数据（第一个boss）
    /// </summary>
    public void InitFirstBoss()
    {
            // Reads from the view's own bossItemList, not this manager's list, and expects it to
            // hold at least one item.
            UIBossChallengeItem firstItem = bossChallenge.bossItemList[0];
            bossChallenge.lblHonor.text = firstItem.config.power.ToString();

            RefreshEffect();
            // Lock rules are checked in this order: the unlock level must be cleared, then
            // islevelSuccessWk must return null for the boss. OnClickBoss and RefreshLockInfo
            // repeat the same chain.
            if (!LevelPatternMgr.Instance.IslevelSuccess(firstItem.config.unlockLevelId))//通关上一关卡解锁
            {
                curBossLockLevel = LevelPatternMgr.Instance.GetConfigLevelAttr(firstItem.config.unlockLevelId);
                // Only the text before the first space of the level name goes into the message;
                // for example, a name "A B" gives "A".
                string lastLevelName = curBossLockLevel.name.Split(' ')[0];
                UILevelCommonMgr.Instance.ShowLockInfo("通关" + lastLevelName + "解锁");
            }
            else if (this.islevelSuccessWk(firstItem.bossType) != null)
            {
                curBossLockLevel = bossLevelList.Find(p => p.id == firstItem.bossType);
                UILevelCommonMgr.Instance.ShowLockInfo(this.islevelSuccessWk(firstItem.bossType));
            }
            else
            {
                curBossLockLevel = null;
                UILevelCommonMgr.Instance.ShowLockInfo(null);
            }
            RefreshLockInfo();

            SetFirstBossTimes();
        
        // Created once per open here, and CloseSelf calls UnInitialize on it.
        curBoss = new UIBoss();
        Transform container = bossChallenge.transform.Find("panel_boss");
        EnemyAttr firstEnemyConfig = DataCenter.Instance.EnemyAttrDB[firstItem.config.enemyId];
        // The model size comes from the first item in this manager's list whose config bossType
        // matches curBossId.
        BossChallengeConfig config = GetConfigByType(curBossId);
        curBoss.Initialize(firstEnemyConfig.modelId, container, config.size);
        curBoss.PlayAnimation(firstItem.config.anim);
    }
    public void SetFirstBossTimes()
    {
        // Reads the fixed id 180101, the same one InitUI selects, rather than curBossId. If no
        // record exists, the label shows 0.
        challengeData = challengeDataModel.GetLocalData(180101);
        if (challengeData != null)
            bossChallenge.lblRemainTimes.text = challengeData.Times.ToString();
        else
            bossChallenge.lblRemainTimes.text = "0";
    }
    private void AddEvent()
    {
        // Every += here is undone by a matching -= in RemoveEvent. ClosePresentMainUI and
        // GotoBattle are static events, so a handler that is not removed stays subscribed after
        // the screen closes.
        UIEventListener.Get(bossChallenge.btnAddTimes.gameObject).onClick += OnClickAddTimes;
        UIEventListener.Get(bossChallenge.btnAchieve.gameObject).onClick += OnClickAchieve;


        foreach (UIBossChallengeItem bossItem in bossChallenge.bossItemList)
        {
            UIEventListener.Get(bossItem.gameObject).onClick += OnClickBoss;
        }
        UIBagCommonItem.ClosePresentMainUI += CloseSelf;
        UILevelCommon.GotoBattle += GotoBattle;

        Messenger.AddListener("MSG_DATA_UPDATE", OnDataUpdate);
    }
    private void RemoveEvent()
    {
        UIEventListener.Get(bossChallenge.btnAddTimes.gameObject).onClick -= OnClickAddTimes;
        UIEventListener.Get(bossChallenge.btnAchieve.gameObject).onClick -= OnClickAchieve;

        foreach (UIBossChallengeItem bossItem in bossChallenge.bossItemList)
        {
            UIEventListener.Get(bossItem.gameObject).onClick -= OnClickBoss;
        }
        UIBagCommonItem.ClosePresentMainUI -= CloseSelf;
        UILevelCommon.GotoBattle -= GotoBattle;

        Messenger.RemoveListener("MSG_DATA_UPDATE", OnDataUpdate);
    }

    //数据更新
    void OnDataUpdate()
    {
        UpdateRedDot();
    }
    /// <summary>
    /// 刷新成就图标小红点
    /// </summary>
    public void UpdateRedDot()
    {
        // The dot shows only when bossCanget is above zero. This runs at setup and on every
        // MSG_DATA_UPDATE message.
        bool b = (TaskMgr.Instance.bossCanget > 0);
        bossChallenge.transform.Find("btnAchieve/Dot").gameObject.SetActive(b);
    }
    /// <summary>
    /// 点击成就图标
    /// </summary>
    /// <param name="go"></param>
    private void OnClickAchieve(GameObject go)
    {
        SoundMgr.Instance.PlayClip("Click");
        UIAchievementMgr.Instance.LoadUI(null, TaskType.Boss);
    }

    /// <summary>
    /// 点击 各个boss 
    /// </summary>
    /// <param name="go"></param>
    public void OnClickBoss(GameObject go)
    {
        // The clicked object must carry a UIBossChallengeItem. Its bossType becomes the current
        // boss that GotoBattle, OnClickAddTimes and RefreshDiff act on.
        UIBossChallengeItem bossChallengeItem = go.GetComponent<UIBossChallengeItem>();

        
        curBossId = bossChallengeItem.bossType;

        challengeData = challengeDataModel.GetLocalData(curBossId);
        
        bossChallenge.lblHonor.text = bossChallengeItem.config.power.ToString();
        bossChallenge.lblRemainTimes.text =  challengeData != null ? challengeData.Times.ToString() : "0";

        if (!LevelPatternMgr.Instance.IslevelSuccess(bossChallengeItem.config.unlockLevelId))
        {
            curBossLockLevel = LevelPatternMgr.Instance.GetConfigLevelAttr(bossChallengeItem.config.unlockLevelId);
            string lastLevelName           = curBossLockLevel.name.Split(' ')[0];
            UILevelCommonMgr.Instance.ShowLockInfo("通关" + lastLevelName + "解锁");
        }
        else if (this.islevelSuccessWk(curBossId) != null)
        {
            curBossLockLevel = bossLevelList.Find(p => p.id == curBossId);
            UILevelCommonMgr.Instance.ShowLockInfo(this.islevelSuccessWk(curBossId));
        }
        else
        {
            curBossLockLevel = null;
            UILevelCommonMgr.Instance.ShowLockInfo(null);
        }
        RefreshDiff();
        RefreshEffect();

        Transform container = bossChallenge.transform.Find("panel_boss");
        EnemyAttr enemyConfig = DataCenter.Instance.EnemyAttrDB[bossChallengeItem.config.enemyId];
        BossChallengeConfig config = GetConfigByType(curBossId);
        // Swaps the preview model of curBoss, so InitFirstBoss must have run first.
        curBoss.ChangeModel(enemyConfig.modelId, container, config.size);
        curBoss.PlayAnimation(bossChallengeItem.config.anim);
        UILevelCommonMgr.Instance.RefreshUIOfChallenge(curBossId);
    }
    /// <summary>
    /// 点击增加挑战次数
    /// </summary>
    /// <param name="go"></param>
    public void OnClickAddTimes(GameObject go)
    {
        challengeData = challengeDataModel.GetLocalData(curBossId);

        // The price depends on how many purchases were already made for this boss.
        int diamondCost = GetDiamondCost(challengeData.BuyTimes);
        // OnBuyTimes runs when the confirm button is pressed, and it recomputes the price instead
        // of reusing this value.
        UIBuyConfirmMgr.Instance.OnClickCall = OnBuyTimes;
        UIBuyConfirmMgr.Instance.LoadUI("是否消耗[0D5A9CFF]" + diamondCost + "钻石[-]购买一次挑战次数？");   
    }
    /// <summary>
    /// 回调 购买增加挑战次数
    /// </summary>
    /// <param name="go"></param>
    public void OnBuyTimes(GameObject go)
    {
        challengeData = challengeDataModel.GetLocalData(curBossId);

        int diamondCost = GetDiamondCost(challengeData.BuyTimes);
        // The counters change only when UseDiamond reports success. Both the purchase count and
        // the remaining attempts go up by one and are saved, so the next price is read from the
        // following cost index.
        if (CurrencyMgr.Instance.UseDiamond(diamondCost))
        {
            challengeData.BuyTimes += 1;
            challengeData.Times += 1;
            challengeData.Save();
            bossChallenge.lblRemainTimes.text = challengeData.Times.ToString();
            TipMgr.Instance.setTipInfo("购买成功");
            UIBuyConfirmMgr.Instance.CloseSelf();
        }
        else
        {
            // When the player has too few diamonds, a pay pop-up for the GameGoodsID.Diamond29 pay
            // point is requested and the confirm dialog stays open.
            SdkSys.Instance.RequestPop(BuyMgr.Instance.GetTruePayPoint(GameGoodsID.Diamond29), SdkSys.GetSDKPosition(SdkSys.SDKPosition.noMoney), LevelPatternMgr.Instance.GetNormalLevelID(),0);
        }
    }
    //boss关卡解锁限制
    public void GotoBattle()
    {
        challengeData = challengeDataModel.GetLocalData(curBossId);
        // The lock check comes first, so a locked boss shows its level name even when attempts
        // remain.
        if (curBossLockLevel != null)
        {
            string s = "请解锁" + curBossLockLevel.name.ToString();
            TipMgr.Instance.setTipInfo(s);
            return;
        }
       
        // With no attempts left, this reopens the same purchase flow as OnClickAddTimes. Otherwise
        // the scene for curBossId loads and the screen closes through CloseSelf, which, unlike
        // Close, does not show the main hall UI.
        if (challengeData.Times <= 0)
        {
            int diamondCost = GetDiamondCost(challengeData.BuyTimes);
            UIBuyConfirmMgr.Instance.OnClickCall = OnBuyTimes;
            UIBuyConfirmMgr.Instance.LoadUI("今日免费挑战次数已不足，是否消耗[0D5A9CFF]" + (diamondCost) + "钻石[-]购买一次挑战次数？");
        }
        else
        {
            LevelSys.Instance.GotoScene(curBossId);
            CloseSelf();
        }
    }

    /// <summary>
    /// 刷新当前 boss 难度
    /// </summary>
    public void RefreshDiff()
    {
        // Only the item matching curBossId can show a badge. It needs a cleared unlock level, a
        // stored record and a weekday that allows the boss; every other item's badge is hidden.
        // For example, on a Sunday, if curBossId is 180201, its unlock level is cleared and the
        // saved Difficulty is 3, that item shows "3".
        challengeData = challengeDataModel.GetLocalData(curBossId);
        for(int i=0;i< bossItemList.Count;i++)
        {
            if (bossItemList[i].bossType == curBossId && LevelPatternMgr.Instance.IslevelSuccess(bossItemList[i].config.unlockLevelId))
            {
                if (challengeData != null)
                {
                    if (this.islevelSuccessWk(bossItemList[i].bossType) != null)
                    {
                        bossItemList[i].diffGo.SetActive(false);
                    }
                    else
                    {
                        bossItemList[i].diffGo.SetActive(true);
                        bossItemList[i].lblDiff.text = challengeData.Difficulty.ToString();
                    }
                }
                else
                {
                    bossItemList[i].diffGo.SetActive(false);
                }
            }
            else
            {
                bossItemList[i].diffGo.SetActive(false);
            }
        }
    }
    /// <summary>
    /// 刷新boss解锁难度信息
    /// </summary>
    public void RefreshLockInfo()
    {
        for (int i = 0; i < bossItemList.Count; i++)
        {
            if (!LevelPatternMgr.Instance.IslevelSuccess(bossItemList[i].config.unlockLevelId))
            {
                // Uses the same lock order as the selection code, but sets every item's overlay at
                // once.
                string lastLevelName = LevelPatternMgr.Instance.GetConfigLevelAttr(bossItemList[i].config.unlockLevelId).name.Split(' ')[0];
                bossItemList[i].Lock.SetActive(true);
                bossItemList[i].lblLock.text = "通关" + lastLevelName + "解锁";
            }
            else
            {
                if (this.islevelSuccessWk(bossItemList[i].bossType) != null)
                {

                    bossItemList[i].Lock.SetActive(true);
                    bossItemList[i].lblLock.text = this.islevelSuccessWk(bossItemList[i].bossType);
                }
                else
                {
                    bossItemList[i].Lock.SetActive(false);
                }
            }
        }
    }
    //星期
    private string islevelSuccessWk(int LevelId)
    {
        
        // DayOfWeek comes from the local clock, with Sunday as 0 through Saturday as 6. Null means
        // the boss is open; any other string is the lock text. Sunday opens every id. Monday,
        // Wednesday and Friday open only 180101 and 180301. Tuesday, Thursday and Saturday open
        // only 180201 and 180401. Any other id stays closed on every day except Sunday.
        int w = (int)System.DateTime.Now.DayOfWeek;
        
        if (w==0)//星期天全开
        {
           
            return null;
        }
        else if (w == 1 || w == 3 || w == 5)
        {
            bool b = LevelId == 180101 || LevelId == 180301 ;
            return  b ? null : "周2/4/6/7开放";
        }
        else if (w == 2 || w == 4 || w == 6)
        {
            bool b = LevelId == 180201 || LevelId == 180401;
            return b ? null : "周1/3/5/7开放";
        }
        return null;
    }
    /// <summary>
    /// 刷新当前Boss图标
    /// </summary>
    public void RefreshEffect()
    {
        for (int i = 0; i < bossItemList.Count; i++)
        {
            // Turns the highlight effect on for the selected boss's item and off for all the
            // others.
            if (bossItemList[i].bossType == curBossId)
            {
                bossItemList[i].effect.SetActive(true);
            }
            else
            {
                bossItemList[i].effect.SetActive(false);
            }
        }
    }
    /// <summary>
    /// 通过BossType获取config 
    /// </summary>
    /// <param name="bossType"></param>
    /// <returns></returns>
    public BossChallengeConfig GetConfigByType(int bossType)
    {
        // Returns the first matching config in this manager's list, or null if none matches.
        for (int i = 0; i < bossItemList.Count; i++)
        {
            if (bossItemList[i].config.bossType == bossType)
            {
                return bossItemList[i].config;
            }
        }
        return null;
    }

    public int GetCurDiff()
    {
        // When no record is loaded, the result is 1, the same subType that InitBossItemData falls
        // back to.
        if (challengeData != null)
            return challengeData.Difficulty;
        else
            return 1;
    }

    public int GetDiamondCost(int curBuyTimes)
    {
        // The loop returns costList[curBuyTimes].num1 when that index exists. Beyond the list, a
        // count of 10 or more reuses the last entry, while any other count falls through to 9999.
        // For example, with 5 entries: 3 gives entry 3, 12 gives entry 4, and 7 gives 9999.
        for (int i = 0; i < costList.Count; i++)
        {
            if (i == curBuyTimes)
            {
                return costList[i].num1;
            }
        }
        //购买此次后，额外购买次数超过规定
        if (curBuyTimes >= 10)
        {
            return costList[costList.Count - 1].num1;
        }

        return 9999;
    }
    /****************初始化数据配表***************/
    public void InitList()
    {
        // Both methods only append, so the lists must have been cleared by UninitList first.
        InitBossLevelList();
        InitCostList();
    }
    public void UninitList()
    {
        // Clears the lists so the next open does not duplicate bosses, costs or items.
        bossLevelList.Clear();
        costList.Clear();
        bossItemList.Clear();
    }
    /// <summary>
    /// 初始化boss数据信息
    /// </summary>
    private void InitBossLevelList()
    {
        List<LevelAttr> allLevelAttrList = DataCenter.Instance.LevelAttrDB.GetAllList();
        for (int i = 0; i < allLevelAttrList.Count; i++)
        {
            // Keeps only levels with levelType 7, in table order; each one becomes a boss item.
            if (allLevelAttrList[i].levelType == 7)
            {
                bossLevelList.Add(allLevelAttrList[i]);
            }
        }
    }
    /// <summary>
    /// 初始数据 消耗递增
    /// </summary>
    public void InitCostList()
    {
        List<Cost> allCostList = DataCenter.Instance.CostDB.GetAllList();
        for (int i = 0; i < allCostList.Count; i++)
        {
            if (allCostList[i].type1 == 1)
            {
                costList.Add(allCostList[i]);
            }
        }
        //升序排序
        costList = costList.OrderBy(p => p.id).ToList();
    }

    /// <summary>
    /// 关闭
    /// </summary>
    public void Close()
    {
        CloseSelf();
        // Unlike a plain CloseSelf, this also brings back the hall's main UI.
        HallSys.Instance.ShowMainUI(true);
    }
    /// <summary>
    /// 关闭界面
    /// </summary>
    public void CloseSelf()
    {
        // Teardown order matters. RemoveEvent still reads the view's item list, so it must run
        // before the view is closed and the reference is cleared. Clearing isExist last lets
        // LoadUI load the prefab again.
        UILevelCommonMgr.Instance.Close();
        UIBagCommonMgr.Instance.CloseSelf();
        UninitList();
        curBoss.UnInitialize();
        RemoveEvent();
        if (bossChallenge != null)
        {
            bossChallenge.Close(20f);
            bossChallenge = null;
        }
        isExist = false;
    }
		
	/// <summary>
	/// 刷新角色详情界面战斗力
	/// </summary>
	public void RefreshCombat()
	{
		// Forwards to the top bar, so the view must still be open.
		bossChallenge.top.RefreshCombat();
	}
}
