/*
 * Runs a free-for-all kill race. Each matched player gets a PVPEntity that is keyed by its agent
 * and linked to its MatchPlayer. Death messages record kills, deaths and combos on these entities
 * and then re-sort the standings. The match ends when the leader's kill count reaches successKill
 * or when the countdown fires. Either path sets the game-over flag, and two seconds later Update
 * grants the rewards and sends the end-fight request. The server's reply then opens the clearance
 * screen or returns to the hall scene.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using rallario;
using Net;

public class GunKingBattleComp:ModeCompBase
{
	/// <summary>
	/// Links each entity to the match data it was created for, so the UI can look up names and
	/// levels.
	/// </summary>
	Dictionary<PVPEntity,MatchPlayer> entityDict= new Dictionary<PVPEntity, MatchPlayer>();//引用字典
	/// <summary>
	/// Lets death messages, which carry agents, reach the scores. Every attacker and victim must be
	/// a key here, or the lookup throws KeyNotFoundException.
	/// </summary>
	Dictionary<Agent,PVPEntity> agentEntityDict= new Dictionary<Agent, PVPEntity>();//引用字典
	/// <summary>
	/// Holds the same entities as the dictionaries. SortPVPEntity keeps it ordered, so index 0 is
	/// always the current leader.
	/// </summary>
	List<PVPEntity> entityList= new List<PVPEntity>();

    TimeElapse elapse;
    UILabel lblTime;//时间
    UIPVPBattleInfo uiBattleInfo;
    UIMeleeMatchInfo uiMatchInfo;//打开排名面板
    UIPVPReborn uiPVPReborn;
    UICountDown uiCountDown;
    MeleeEnemyMgrComp mgrComp;//敌人管理
    LevelAttr curLevelAttr;

    /// <summary>
    /// Overwritten in Initialize by the level's lifeTimeInS. It is handed to StartTimer once the
    /// battle UI has loaded.
    /// </summary>
    int gameTime = 900;//总的比赛时间
    private int leftTime;//剩余时间,专门用来处理切后台恢复的逻辑
    /// <summary>
    /// Timestamp taken when the game last lost focus. Zero means no focus loss has been recorded,
    /// and in that case a focus gain is ignored.
    /// </summary>
    long focusTime = 0;
    /// <summary>
    /// Remaining countdown saved when focus is lost. On refocus it is reduced by the time spent
    /// away.
    /// </summary>
    long curCountDownTime = 0;
    bool isUIReady = false;

    /// <summary>
    /// Kill target. Reaching it with the leader's kills ends the match, and reaching it with the
    /// owner's kills decides the win.
    /// </summary>
    int successKill = 15;
    bool isOwnWin;
    bool isGameOver= false;
    bool CanShowClearance = false;//是否展示结算界面
    /// <summary>
    /// Kill count of the entity at index 0 after the last sort. It drives both the rival counter
    /// and CheckGameOver.
    /// </summary>
    int firstKillCount = 0;//谁杀得最多
    int ownerKillCount = 0;//玩家本人杀的次数
    /// <summary>
    /// Counted down in Update once CanShowClearance is set. It is never reset, so the clearance
    /// screen loads once.
    /// </summary>
    float delayShowClearance = 2f;//延迟二秒打开结算界面

    /// <summary>
    /// Cleared by the first death of either kind, so the first-blood sound plays once per match.
    /// </summary>
    bool IsFirstBlood = true;
    /// <summary>
    /// 玩家复活倒计时
    /// </summary>
    bool OwnRealive = false;

    /// <summary>
    /// Length of the invincibility countdown, read from the hero's blackboard. passTime accumulates
    /// toward it.
    /// </summary>
    float daddyTime = 0;
    float passTime = 0;
    
    public GunKingBattleComp()
    { 

    }
    /// <summary>
    /// Creates one entity per match player and indexes it by the agent the melee manager returns
    /// for that player. A duplicate agent would make Dictionary.Add throw. Uninitialize removes
    /// each listener added here.
    /// </summary>
    public override void Initialize()
    {
        base.Initialize();
        m_type = ModeComponentType.COMP_MELEEBATTLE;

        curLevelAttr = LevelSys.Instance.GetCurLevelAttr();
        gameTime = curLevelAttr.lifeTimeInS;
        curCountDownTime = curLevelAttr.lifeTimeInS;
        elapse = new TimeElapse();

        List<MatchPlayer> matchList = MatchDataMgr.Instance.GetMatchDataList();
        // The melee manager component must already exist in the play mode, or GetAgent is called
        // on null.
        mgrComp = LevelSys.Instance.GetPlayMode().GetComponent(ModeComponentType.COMP_MELEEMGR) as MeleeEnemyMgrComp;
        for (int i = 0; i < matchList.Count; i++)
        {
            PVPEntity one = new PVPEntity();
            entityDict.Add(one, matchList[i]);
            agentEntityDict.Add(mgrComp.GetAgent(matchList[i]), one);
            entityList.Add(one);
        }

        Messenger.AddListener(MSG_DEFINE.MSG_BATTLEUI_INITED, onMSG_BATTLEUI_INITED);
        Messenger.AddListener<Agent, AgentActionDeath>(MSG_DEFINE.MSG_ENEMY_DEATH, onMSG_ENEMY_DEATH);
        Messenger.AddListener<Agent, AgentActionDeath>(MSG_DEFINE.MSG_PLAYER_DEATH, onMSG_PLAYER_DEATH);
        Messenger.AddListener<bool, long>(MSG_DEFINE.MSG_FOUCS_TIME, OnFocusGame);
        Messenger.AddListener<LevelType>(MSG_DEFINE.MSG_BATTLE_SET_EXT, OnBattleSetExit);
        //监听角色复活
        Messenger.AddListener<Agent>(MSG_DEFINE.MSG_PLAYER_REALIVE, OnPlayerRealive);
    }

    /// <summary>
    /// Stops the timer, then drops the same listeners that Initialize added, so later messages no
    /// longer reach this component.
    /// </summary>
    public override void Uninitialize()
    {
        elapse.End();
        base.Uninitialize();
        Messenger.RemoveListener(MSG_DEFINE.MSG_BATTLEUI_INITED, onMSG_BATTLEUI_INITED);
        Messenger.RemoveListener<Agent, AgentActionDeath>(MSG_DEFINE.MSG_ENEMY_DEATH, onMSG_ENEMY_DEATH);
        Messenger.RemoveListener<Agent, AgentActionDeath>(MSG_DEFINE.MSG_PLAYER_DEATH, onMSG_PLAYER_DEATH);
        Messenger.RemoveListener<bool, long>(MSG_DEFINE.MSG_FOUCS_TIME, OnFocusGame);
        Messenger.RemoveListener<LevelType>(MSG_DEFINE.MSG_BATTLE_SET_EXT, OnBattleSetExit);
        Messenger.RemoveListener<Agent>(MSG_DEFINE.MSG_PLAYER_REALIVE, OnPlayerRealive);
    }

    public override void Update()
    {
        base.Update();
        // The clearance delay runs before the game-over return, so the screen can still open after
        // the match has ended. The combo and invincibility ticks below run only while the match is
        // live.
        if (CanShowClearance)//准备打开结算界面
        {
            //延迟弹出结算界面
            delayShowClearance -= Time.deltaTime;
            if (delayShowClearance <= 0)
            {
                LoadPVPClearanceUI();
                CanShowClearance = false;
            }
        }
        if (isGameOver)
            return;

        {
            // The death handlers open a combo window with AddOneCombo(5f). Once that window's
            // comboTime falls behind Time.time, the entity's combo is reset here.
            Dictionary<Agent, PVPEntity>.Enumerator enumerator = agentEntityDict.GetEnumerator();
            while (enumerator.MoveNext())
            {
                if(enumerator.Current.Value.isCombo)
                {
                    //检测连杀时间是否结束
                    if (enumerator.Current.Value.comboTime < Time.time)
                    {
                        enumerator.Current.Value.ResetCombo();
                    }
                }
            }
        }

        // OnLoadUICountDown sets OwnRealive. From then on passTime grows each frame and the widget
        // shows it against daddyTime. For example, with daddyTime 3 the widget closes and the flag
        // clears after about three seconds of frames.
        if (OwnRealive)
        {
            passTime += Time.deltaTime;
            if (passTime < daddyTime)
            {
                if (uiCountDown != null && uiCountDown.GetActiveState())
                {
                    uiCountDown.SetTime(passTime, daddyTime);
                }
            }
            else
            {
                OwnRealive = false;
                uiCountDown.Close(20f);
                uiCountDown = null;
            }
        }
    }

    private void OnPlayerRealive(Agent agent)
    {
        // Only the owner's revival shows the countdown. The timer values are reset at once, but
        // counting starts only when the UI finishes loading and sets OwnRealive.
        if (agent.IsOwner)
        {
            UIManager.Instance.LoadUI("UI/Prefab/TimeLine", OnLoadUICountDown);

            passTime = 0;
            daddyTime = agent.BlackBoard.baseInvincibleAdden;
        }
    }
    void OnLoadUICountDown(UIBase obj)
    {
        uiCountDown = obj as UICountDown;
        uiCountDown.SetDes("无敌时间");
        OwnRealive = true;
    }

    private void OnFocusGame(bool isFocus, long timestap)
    {
        // Ignored until the battle UI has loaded, because lblTime and the timer are created there.
        // On focus loss the remaining time is saved and the timer stopped. On focus gain the time
        // away is subtracted: 300 left and 120 away restarts the timer at 180, while 300 or more
        // away shows zero and ends the match.
        if (isUIReady)
        {
            if(isFocus)
            {
                if (focusTime != 0 && timestap - focusTime >= curCountDownTime)
                {
                    if (lblTime != null)
                    { 
                        lblTime.text = ConstStringTable.GetTimeIntern(0) + ":" + ConstStringTable.GetTimeIntern(0);
                    }
                    TimeOver();
                }
                else if(focusTime!=0)
                {
                    curCountDownTime -= (timestap - focusTime);
                    elapse.Begin((int)curCountDownTime, lblTime, TimeOver, true, true);
                }
            }
            else
            {
                curCountDownTime = elapse.GetLeftTime();
                elapse.End();
                focusTime = timestap;
            }
        }
    }


    #region 事件
    //谁杀死了玩家
    private void onMSG_PLAYER_DEATH(Agent agent, AgentActionDeath actionDeath)
    {
        // Handles deaths from the player-death message. It updates the victim and the killer and
        // shows the kill feed, marking the victim Good when it is the owner. It then re-sorts,
        // loads the reborn panel and checks the kill target.
        if (isGameOver) return;
        
        if(IsFirstBlood)
        {
            IsFirstBlood = false;
            SoundMgr.Instance.PlayClip("firstBlood");
        }

        // Both the victim and the attacker must be agents registered in Initialize.
        PVPEntity killedOne = agentEntityDict[agent];
        killedOne.AddDead(actionDeath.Attacker, agent, actionDeath.BodyPart);
        PVPEntity killOne = agentEntityDict[actionDeath.Attacker];
        // Opens or extends the killer's combo window. Update closes it once comboTime has passed.
        killOne.AddOneCombo(5f);
        killOne.AddKill(actionDeath.Attacker, agent, actionDeath.BodyPart);

        MatchPlayer killedM= entityDict[killedOne];
        MatchPlayer killM = entityDict[killOne];

        if (agent.IsOwner)//自己被杀
        {
            uiBattleInfo.ShowDeathInfo(killM.name, TeamType.Bad, killedM.name, TeamType.Good, killOne.comboCount);
        }
        else
        { 
            uiBattleInfo.ShowDeathInfo(killM.name, TeamType.Bad, killedM.name, TeamType.Bad, killOne.comboCount);
        }

        // Must run before SetBanditKill and CheckGameOver, since both read firstKillCount and only
        // the sort updates it.
        SortPVPEntity();
        // Loaded on every death this message reports. OnLoadReborn reads the hero's latest death,
        // so the hero needs at least one entry in deadList.
        UIManager.Instance.LoadUI("UI/Prefab/PVPReborn", OnLoadReborn);
        uiBattleInfo.SetBanditKill(firstKillCount);

        CheckGameOver();
    }

    //玩家杀死人
    private void onMSG_ENEMY_DEATH(Agent agent, AgentActionDeath actionDeath)
    {
        // Same bookkeeping as for player deaths. Kills made by the owner also raise
        // ownerKillCount, refresh the owner's counter and play the kill effect. They also report
        // one kill, plus one headshot for head hits, to the timed challenge.
        if (isGameOver) return;

        if (IsFirstBlood)
        {
            IsFirstBlood = false;
            SoundMgr.Instance.PlayClip("firstBlood");
        }

        PVPEntity killedOne = agentEntityDict[agent];
        killedOne.AddDead(actionDeath.Attacker, agent, actionDeath.BodyPart);
        PVPEntity killOne = agentEntityDict[actionDeath.Attacker];
        killOne.AddOneCombo(5f);
        killOne.AddKill(actionDeath.Attacker, agent, actionDeath.BodyPart);

        MatchPlayer killedM = entityDict[killedOne];
        MatchPlayer killM = entityDict[killOne];

        if (actionDeath.Attacker.IsOwner)
        {
            ownerKillCount++;
            uiBattleInfo.SetPoliceKill(ownerKillCount);
            uiBattleInfo.ShowDeathInfo(killM.name, TeamType.Good, killedM.name, TeamType.Bad, killOne.comboCount);
            uiBattleInfo.PlayKill(killOne);

            OperateCenter.Instance.AddChallengeSaveMissionComplate(OperateCenter.Instance.TimedChallengeActiveId, 1, EnmActiveType.EnmActiveTypeTimedChallengeKill);
            if (actionDeath.BodyPart == BodyPart.Head)
            {
                OperateCenter.Instance.AddChallengeSaveMissionComplate(OperateCenter.Instance.TimedChallengeActiveId, 1, EnmActiveType.EnmActiveTypeTimedChallengeHeadshot);
            }
        }
        else
        {
            uiBattleInfo.ShowDeathInfo(killM.name, TeamType.Bad, killedM.name, TeamType.Bad, killOne.comboCount);
        }

        SortPVPEntity();
        uiBattleInfo.SetBanditKill(firstKillCount);

        CheckGameOver();
    }

    private void StartTimer(int lTime)
    {
        // Does nothing when elapse is null. leftTime keeps the starting value that was passed to
        // the timer.
        if(elapse != null)
        {
            leftTime = lTime;
            elapse.Begin(leftTime, lblTime, TimeOver, true, true);
        }
    }

    private void TimeOver()
    {
        // Stops a timer callback from running GameOver again after a kill has already ended the
        // match.
        if (isGameOver)
            return;
        GameOver();
    }

    private void CheckGameOver()
    {

        // For example, with successKill 15 the match ends when the leader reaches 15 kills. The
        // death handlers return early once isGameOver is set, so this runs at most once per death
        // while the match is live.
        if (firstKillCount >= successKill)
        {
            GameOver();
        }
    }

    private void GameOver()
    {
        // The owner wins only with at least successKill kills. A timeout with the owner leading on
        // 14 still counts as a loss.
        isOwnWin = ownerKillCount >= successKill ? true : false;
        if (!isGameOver)
        {
            isGameOver = true;  
        }
        if (!CanShowClearance)
        {
            // Starts the two-second delay that Update counts down before loading the clearance
            // screen.
            CanShowClearance = true;
        }

        uiBattleInfo.sprMissionSuccess.SetActive(isOwnWin);
        uiBattleInfo.srpMissionDefeat.SetActive(!isOwnWin);
        // Broadcast whether the match was won or lost. LevelStorageComp listens for this message.
        Messenger.Broadcast<LevelType,int>(MSG_DEFINE.MSG_BATTLE_VICTORY,LevelSys.Instance.GetLevelType(),LevelSys.Instance.GetCurLevelID());
    }

    private void SortPVPEntity()
    {
        // Orders entities by kills, most first, then by deaths, fewest first. For example, A 5/2,
        // B 5/1 and C 7/4 sort as C, B, A, and firstKillCount becomes 7. The list must not be
        // empty, or index 0 throws.
        entityList.Sort(delegate(PVPEntity x, PVPEntity y)
        {
            if (-x.killList.Count.CompareTo(y.killList.Count) != 0)
            {
                return -x.killList.Count.CompareTo(y.killList.Count);
            }
            else
            {
                return x.deadList.Count.CompareTo(y.deadList.Count);
            }
        });
        firstKillCount = entityList[0].killList.Count;
    }

    #endregion
    #region LoadUI
    private void onMSG_BATTLEUI_INITED()
    {
        // Loading the battle panel is what starts the match timer, through OnLoadPVPBatlleUI.
        BattleMgr.Ins.ShowPVPPanel();
        UIManager.Instance.LoadUI("UI/Prefab/PVPBattle", OnLoadPVPBatlleUI);
    }

    private void OnLoadReborn(UIBase obj)
    {
        uiPVPReborn = obj as UIPVPReborn;

        // Takes the hero's latest killer from the last deadList entry. It counts how many of that
        // killer's kills were the hero, then fills the panel with that count and the killer's
        // level, name and weapon.
        Agent hero = LevelSys.Instance.GetHero();
        PVPEntity killedOne = agentEntityDict[hero];
        Agent ownerKiller = killedOne.deadList[killedOne.deadList.Count - 1].attack;
        PVPEntity killOne = agentEntityDict[ownerKiller];

        int listCount = killOne.killList.Count;
        int killerKillTimes = 0;

        for (int i = 0; i<listCount; i++)
        {
            if(killOne.killList[i].dead==hero)
            {
                killerKillTimes++;
            }
        }

        MatchPlayer killerInfo = entityDict[killOne];
        uiPVPReborn.lblKillNumber.text =ConstStringTable.GetNumIntern(killerKillTimes);
        uiPVPReborn.lblLevel.text = "Lv." + ConstStringTable.GetNumIntern(killerInfo.level);
        uiPVPReborn.lblName.text = killerInfo.name;

        uiPVPReborn.lblGunName.text = ownerKiller.BlackBoard.GunData.WeaponConfig.weaponName;
        UIHelper.SetTexture(uiPVPReborn.txtGun, ownerKiller.BlackBoard.GunData.WeaponConfig.weaponPic, false);

        // OnFinish is set to ClosePVPReborn before the five-second countdown starts.
        uiPVPReborn.OnFinish = ClosePVPReborn;
        uiPVPReborn.StartCountDown(5f);
    }

    private void ClosePVPReborn()
    {
        if (uiPVPReborn != null)
        {
            uiPVPReborn.Close(20f);
            uiPVPReborn = null;
        }
    }

    private void OnLoadPVPBatlleUI(UIBase obj)
    {
        // Switches the panel to the melee background and makes it open the standings on click. It
        // resets the counters and starts the timer with gameTime. isUIReady is set last, so focus
        // handling never runs before lblTime and the timer exist.
        uiBattleInfo = obj as UIPVPBattleInfo;
        uiBattleInfo.sprBgPVP.SetActive(false);
        uiBattleInfo.sprBgMelee.SetActive(true);
        UIEventListener.Get(uiBattleInfo.sprBgMelee).onClick += LoadMatchInfoUI;

        lblTime = uiBattleInfo.GetMatchTimeLabel();
        uiBattleInfo.SetTotalKill(successKill);
        uiBattleInfo.SetPoliceKill(0);
        uiBattleInfo.SetBanditKill(0);
        StartTimer(gameTime);

        isUIReady = true;
    }

    private void LoadMatchInfoUI(GameObject go)
    {
        UIManager.Instance.LoadUI("UI/Prefab/MeleeMatchInfo", OnLoadMeleeMatchInfo);
    }

    private void OnLoadMeleeMatchInfo(UIBase obj)
    {
        // Rows follow entityList, which holds the current ranking, and unused rows are blanked.
        // The panel needs at least as many rows as there are entities.
        uiMatchInfo = obj as UIMeleeMatchInfo;
        uiMatchInfo.lblTargetNum.text = ConstStringTable.GetNumIntern(successKill);
        int listCount = entityList.Count;
        for (int i = 0; i < listCount; i++)
        {
            MatchPlayer player = entityDict[entityList[i]];
            uiMatchInfo.matchInfoItems[i].UpdateItem(player.isOwn,player.name,entityList[i].killList.Count,entityList[i].deadList.Count);
        }
        for(int i =listCount;i<uiMatchInfo.matchInfoItems.Length;i++)
        {
            uiMatchInfo.matchInfoItems[i].UpdateItem(false);
        }

        // Each open adds a click handler, and ClosePVPMatchInfo removes it, so opening the panel
        // repeatedly does not stack handlers.
        UIEventListener.Get(uiMatchInfo.btnClose).onClick += ClosePVPMatchInfo;
    }

    private void ClosePVPMatchInfo(GameObject go)
    {
        UIEventListener.Get(uiMatchInfo.btnClose).onClick -= ClosePVPMatchInfo;
        uiMatchInfo.Close(20f);
        uiMatchInfo = null;
    }

    //关闭战斗UI
    private void CloseBattleUI()
    {
        // Each null check skips a panel that was never loaded or is already closed. BattleMgr is
        // closed in every case.
        if (uiMatchInfo != null)
        {
            ClosePVPMatchInfo(null);
        }
        if (uiBattleInfo != null)
        {
            uiBattleInfo.Close(20f);
            uiBattleInfo = null;
        }
        if (uiPVPReborn != null)
        {
            ClosePVPReborn();
        }
        if (uiCountDown != null)
        {
            uiCountDown.Close(20f);
        }

        BattleMgr.Ins.Close();
    }

    private void OnBattleSetExit(LevelType type)
    {
        // Battle panels close only when the exit message names this level's type. The clearance
        // panel and the hall scene change are handled for any type.
        if (curLevelAttr.levelType == (int)type)
        { 
            CloseBattleUI();
        }
        if (clearance != null)
        {
            clearance.Close(20f);
            clearance = null;
        }
        HallSys.Instance.GotoScene((int)LevelType.Level_Normal_Type);//切换场景
    }
    #endregion
    #region ClearanceUI
    /// <summary>
    /// Assigned when the clearance panel loads. ReturnMain and OnBattleSetExit clear it.
    /// </summary>
    UIMeleeClearance clearance;

    private void LoadPVPClearanceUI()
    {
        // The same bonus is added to both gold and exp, and both totals are granted locally. The
        // clearance panel later shows these totals.
        curLevelAttr.rewardGold = (int)(curLevelAttr.rewardGold + LevelSys.Instance.GetBonus(isOwnWin, ownerKillCount));
        curLevelAttr.rewardExp = (int)(curLevelAttr.rewardExp + LevelSys.Instance.GetBonus(isOwnWin, ownerKillCount));
        GoodsFactory.AddGoods(GoodsFactory.Goods(GoodsFactory.Types.TFire_Gold, 2222, curLevelAttr.rewardGold));
        ExpLevelMgr.Instance.AddExp(curLevelAttr.rewardExp);

        // Index 0 holds the leader after the last sort.
        entityList[0].MVP = true;
        elapse.End();


        // The listener is registered before sending, so the reply is handled. OnEndFightRes
        // removes it again.
        HttpHelper.HH.AddListener(CSCmdType.CS_DOUBLETAP_END_FIGHT_RES, OnEndFightRes);
        HttpHelper.HH.SendMsg(CSCmdType.CS_DOUBLETAP_END_FIGHT_REQ, new CSDoubletapEndFightReq { is_victory = isOwnWin },true);
    }

    private void OnEndFightRes(Net.Message message)
    {
        // Only a non-null response with RetCode 0 opens the clearance panel. Any other outcome
        // closes the battle UI and returns to the hall.
        if(message != null)
        {
            CSDoubletapEndFightRes res = message.Body<CSDoubletapEndFightRes>();
            if(res!=null)
            {
                if (res.RetCode == 0)
                {
                    UIManager.Instance.LoadUI("UI/Prefab/MeleeClearance", OnLoadMeleeClearanceUI);
                    if (res.reward != null)
                    {
                        TaskMgr.Instance.AddMissionTypeDate(GameVarType.MainGunKing, 1);
                        DataStatistics.StatistcsGunking(res.win_num, res.enrol_way);
                        // Builds one reward list: gold and diamonds when their amounts are
                        // positive, plus one item for each positive drop id. The list is granted
                        // and shown in one step.
                        List<GoodsFactory.GoodsStandard> goods = new List<GoodsFactory.GoodsStandard>();
                        if (res.reward.gold_num > 0)
                        {
                            GoodsFactory.GoodsStandard goodsStandard = new GoodsFactory.GoodsStandard();
                            goodsStandard.GoodsType = GoodsFactory.Types.TFire_Gold;
                            goodsStandard.GoodsID = 1;
                            goodsStandard.Number = res.reward.gold_num;
                            goods.Add(goodsStandard);
                        }
                        if(res.reward.diamond_num>0)
                        {
                            GoodsFactory.GoodsStandard goodsStandard = new GoodsFactory.GoodsStandard();
                            goodsStandard.GoodsType = GoodsFactory.Types.TFire_Diamond;
                            goodsStandard.GoodsID = 2;
                            goodsStandard.Number = res.reward.diamond_num;
                            goods.Add(goodsStandard);
                        }
                        for (int i = 0; i < res.reward.drop_id_list.Count; i++)
                        {
                            if (res.reward.drop_id_list[i] > 0)
                            {
                                DropConfig config = DataCenter.Instance.DropConfigDB[res.reward.drop_id_list[i]];
                                goods.Add(DropMgr.GetDropGoods(config));
                            }
                        }
                        GoodsFactory.AddGoods(goods);
                        UIRewardMgr.Instance.LoadUIByReward(goods.ToArray(), null, true, "上次参赛奖励", UIRewardMgr.ShowState.Get);
                    }
                    // Enrolment stays open while losses (total minus wins) are below 3 and wins
                    // are below 10. Total 7 with 5 wins means 2 losses, so it stays open. Total 8
                    // with 5 wins means 3 losses, so it closes.
                    MatchDataMgr.Instance.isEnroll = (res.total_num - res.win_num) < 3 && res.win_num<10;
                    MatchDataMgr.Instance.GunkingWin = res.win_num;
                    MatchDataMgr.Instance.GunkingFaile = res.total_num - res.win_num;
                }
                else
                {
                    TipMgr.Instance.SetNetTipInfo(res.RetCode);
                    CloseBattleUI();
                    HallSys.Instance.GotoScene((int)LevelType.Level_Normal_Type);
                }
            }
            else
            {
                CloseBattleUI();
                HallSys.Instance.GotoScene((int)LevelType.Level_Normal_Type);
            }
        }
        else
        {
            CloseBattleUI();
            HallSys.Instance.GotoScene((int)LevelType.Level_Normal_Type);
        }
        HttpHelper.HH.RemoveListener(CSCmdType.CS_DOUBLETAP_END_FIGHT_RES, OnEndFightRes);
    }

    private void OnLoadMeleeClearanceUI(UIBase obj)
    {
        // Closes the battle panels and pauses the AI before filling the result rows.
        CloseBattleUI();
        AISystem.Instance.PauseAllAI();//此时应该暂停游戏

        clearance = obj as UIMeleeClearance;
        int listCount = entityList.Count;

        // Rows follow the final ranking, and the rank shown is the index plus one. Each row gets
        // the player's name, "Lv." with the level, kills over deaths, and the own and MVP markers.
        for (int i = 0; i < listCount; i++)
        {
            MatchPlayer player = entityDict[entityList[i]];
            string maxCombo = "Lv." + player.level;
            string total = entityList[i].killList.Count + "/" + entityList[i].deadList.Count;
            clearance.clearTeamItems[i].UpdateItem(player.name, maxCombo, total, (i + 1).ToString());
            clearance.clearTeamItems[i].SetOwn(player.isOwn);
            clearance.clearTeamItems[i].SetMVP(entityList[i].MVP);
        }

        for(int i=listCount;i<clearance.clearTeamItems.Length;i++)
        {
            clearance.clearTeamItems[i].HideItem();
        }

        clearance.SetReward(curLevelAttr.rewardExp, curLevelAttr.rewardGold);
        clearance.CheckIsCloseDropGo();
        // Assigned rather than added, so the return button keeps a single handler.
        UIEventListener.Get(clearance.btnReturn).onClick = ReturnMain;
    }

    private void ReturnMain(GameObject go)
    {
        // Hides the panel, closes it and clears the reference before loading the hall scene.
        if (clearance != null)
        {
            clearance.gameObject.SetActive(false);
            clearance.Close(20f);
            clearance = null;
        }
        //退到大厅
        HallSys.Instance.GotoScene((int)LevelType.Level_Normal_Type);
    }
    private void SetCollectActiveDrop(UIMeleeClearance meleeClearanceWindow, int collectType)
    {
        // Random.Range gives a value from 0 to 1, so an activityReward of 0.3 grants a drop about
        // 30% of the time. The first collect item whose level_drop_type equals collectType is
        // granted and shown, and no match grants nothing.
        float RandomChance = UnityEngine.Random.Range(0f, 1f);
        if (RandomChance < curLevelAttr.activityReward)
        {
            int lv_drop_type = collectType;

            List<CSGetActiveCenterRes.CollectElementInfo> elementList = OperateCenter.Instance.GetCollectNetItem(EnmActiveType.EnmActiveCollect);
            CSGetActiveCenterRes.CollectElementInfo cToCollect = null;
            for (int i = 0; i < elementList.Count; i++)
            {
                if (elementList[i].level_drop_type == lv_drop_type)
                {
                    cToCollect = elementList[i];
                    break;
                }
            }
            if (cToCollect != null)
            {
                GoodsFactory.GoodsStandard goods = new GoodsFactory.GoodsStandard();
                goods.GoodsID = cToCollect.id;
                goods.GoodsType = (GoodsFactory.Types)cToCollect.type;
                goods.Number = UIActiveMgr.GetActiveDropNumber();
                GoodsFactory.AddGoods(goods);
                meleeClearanceWindow.SetDrop(goods);
            }
        }
    }
    #endregion
}
