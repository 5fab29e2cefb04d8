/*
 * Runs a free-for-all melee match: it keeps a kill/death record per match player, ranks the
 * players, and ends the match when the leader reaches the kill target or the countdown runs out.
 * Initialize pairs each MatchPlayer with a new PVPEntity and with the Agent that MeleeEnemyMgrComp
 * created for it. Death messages then update those records, re-sort entityList and check the end
 * condition. GameOver broadcasts MSG_BATTLE_VICTORY, which stops the manager from respawning
 * anyone, and arms a two-second delay in Update. When the delay ends, rewards are granted and an
 * end-fight request is sent, and the server reply decides between the clearance window and a
 * return to scene 0.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Timers;

using Random = UnityEngine.Random;
using rallario;
using Net;
using CodeStage.AntiCheat.ObscuredTypes;
using Object = UnityEngine.Object;

public class MeleeBattleComp : ModeCompBase
{
    /// <summary>
    /// Match length passed to the timer; Initialize replaces this default with the level's
    /// lifeTimeInS.
    /// </summary>
    private int gameTime = 900;
    /// <summary>
    /// Kill count that ends the match once the leader reaches it; it is also shown as the target in
    /// the battle and match-info UIs.
    /// </summary>
    private const int successKill = 20;

    private TimeElapse elapse;
    private UILabel lblTime;
    private UIPVPBattleInfo uiBattleInfo;
    private UIMeleeMatchInfo uiMatchInfo;
    private UIPVPReborn uiPVPReborn;
    private UICountDown uiCountDown;

    private MeleeEnemyMgrComp mgrComp;

    /// <summary>
    /// Entity to match data, used to turn a ranked entity back into a player name, level and isOwn
    /// flag.
    /// </summary>
    private Dictionary<PVPEntity, MatchPlayer> entityDict = new Dictionary<PVPEntity, MatchPlayer>();
    /// <summary>
    /// Agent to entity, the lookup that death messages use. Both the dead agent and the attacker
    /// must be keys here, or the indexer throws KeyNotFoundException.
    /// </summary>
    private Dictionary<Agent, PVPEntity> agentEntityDict = new Dictionary<Agent, PVPEntity>();
    /// <summary>
    /// Ranking order, kills descending and then deaths ascending, rebuilt by SortPVPEntity after
    /// every death; index 0 is the leader.
    /// </summary>
    private List<PVPEntity> entityList = new List<PVPEntity>();
    private LevelAttr curLevelAttr;
    private int leftTime;
    /// <summary>
    /// Timestamp from the last focus-loss message; 0 means focus has not been lost since the timer
    /// started.
    /// </summary>
    private long focusTime;
    /// <summary>
    /// Countdown remaining when focus was lost, in the same units as the focus timestamps.
    /// </summary>
    private long curCountDownTime;

    private bool isUIReady;
    private bool isOwnWin;
    private bool isGameOver;

    private bool CanShowClearance = false;
    /// <summary>
    /// Kill count of the top-ranked entity, refreshed by SortPVPEntity.
    /// </summary>
    private int firstKillCount;
    private int ownerKillCount;
    /// <summary>
    /// Seconds Update waits after GameOver before LoadPVPClearanceUI runs.
    /// </summary>
    private float delayShowClearance = 2f;

    private bool IsFirstBlood;

    private bool OwnRealive;
    /// <summary>
    /// Invincibility length taken from the revived owner's baseInvincibleAdden, compared against
    /// passTime.
    /// </summary>
    private float daddyTime;
    private float passTime;

    private UIMeleeClearance clearance;

    /// <summary>
    /// Needs the MeleeEnemyMgrComp to have created its agents already, because GetAgent returns
    /// null for an unknown player and adding a null key to agentEntityDict throws.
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
        mgrComp = LevelSys.Instance.GetPlayMode().GetComponent(ModeComponentType.COMP_MELEEMGR) as MeleeEnemyMgrComp;
        for (int i = 0; i < matchList.Count; i++)
        {
            PVPEntity entity = new PVPEntity();
            entityDict.Add(entity, matchList[i]);
            agentEntityDict.Add(mgrComp.GetAgent(matchList[i]), entity);
            entityList.Add(entity);
        }
        Messenger.AddListener("MSG_BATTLEUI_INITED", onMSG_BATTLEUI_INITED);
        Messenger.AddListener<Agent, AgentActionDeath>("MSG_ENEMY_DEATH", onMSG_ENEMY_DEATH);
        Messenger.AddListener<Agent, AgentActionDeath>("MSG_PLAYER_DEATH", onMSG_PLAYER_DEATH);
        Messenger.AddListener<bool, long>("MSG_FOUCS_TIME", OnFocusGame);
        HttpHelper.HH.AddListener(CSCmdType.CS_END_FIGHT_RES, OnEndFightRes);
        Messenger.AddListener<LevelType>("MSG_BATTLE_SET_EXT", OnBattleSetExit);
		Messenger.AddListener<Agent>("MSG_PLAYER_REALIVE", OnPlayerRealive);
    }



    /// <summary>
    /// Stops the countdown and removes the same listeners Initialize added, so a later match does
    /// not receive this instance's callbacks.
    /// </summary>
    public override void Uninitialize()
    {
        elapse.End();
        base.Uninitialize();
        Messenger.RemoveListener("MSG_BATTLEUI_INITED", onMSG_BATTLEUI_INITED);
        Messenger.RemoveListener<Agent, AgentActionDeath>("MSG_ENEMY_DEATH", onMSG_ENEMY_DEATH);
        Messenger.RemoveListener<Agent, AgentActionDeath>("MSG_PLAYER_DEATH", onMSG_PLAYER_DEATH);
        Messenger.RemoveListener<bool, long>("MSG_FOUCS_TIME", OnFocusGame);
        HttpHelper.HH.RemoveListener(CSCmdType.CS_END_FIGHT_RES, OnEndFightRes);
        Messenger.RemoveListener<LevelType>("MSG_BATTLE_SET_EXT", OnBattleSetExit);
		Messenger.RemoveListener<Agent>("MSG_PLAYER_REALIVE", OnPlayerRealive);
    }

    public override void Update()
    {
        base.Update();
        // This check comes before the isGameOver return on purpose, because the delay only runs
        // after the match has ended.
        if(CanShowClearance)
        {
            delayShowClearance -= Time.deltaTime;
            if(delayShowClearance <= 0f)
            {
                LoadPVPClearanceUI();
                CanShowClearance = false;
            }
        }

        if(isGameOver)
        {
            return;
        }

        // A combo lapses once its comboTime has passed; AddOneCombo(5) in the death handlers sets
        // that deadline.
        Dictionary<Agent, PVPEntity>.Enumerator enumerator = agentEntityDict.GetEnumerator();
        while(enumerator.MoveNext())
        {
            if(enumerator.Current.Value.isCombo)
            {
                if(enumerator.Current.Value.comboTime < Time.time)
                {
                    enumerator.Current.Value.ResetCombo();
                }
            }
        }

        // OwnRealive only turns true after the countdown UI has loaded, so passTime starts
        // counting from the load and not from the revive message.
        if (OwnRealive)
        {
            passTime += Time.deltaTime;
            if (passTime < daddyTime)
            {
                if(uiCountDown != null && uiCountDown.GetActiveState())
                uiCountDown.SetTime(passTime, daddyTime);
            }
            else
            {
                OwnRealive = false;
                // Once passTime reaches daddyTime the countdown window closes and the tracking
                // stops until the next revive.
                uiCountDown.Close(20f);
                uiCountDown = null;
            }
        }
    }

	/// <summary>
	/// Only the owner's revive shows an invincibility bar. Its length is read here, and the bar's
	/// ticking starts in OnLoadUICountDown.
	/// </summary>
	void OnPlayerRealive(Agent agent)
    {
        if (agent.IsOwner)
        {
            UIManager.Instance.LoadUI("UI/Prefab/TimeLine", OnLoadUICountDown);
            passTime = 0f;
            daddyTime = agent.BlackBoard.baseInvincibleAdden;
        }
        
    }

    void OnLoadUICountDown(UIBase obj)
    {
        uiCountDown = obj as UICountDown;
        uiCountDown.SetDes("无敌时间");
        OwnRealive = true;
    }

    /// <summary>
    /// Pauses the match clock while the game is unfocused and charges the time spent away on
    /// return. For example, with 300 left, focus lost at 1000 and regained at 1120, the timer
    /// restarts at 180; regained at 1400 instead, 400 ≥ 300 ends the match at 00:00. Ignored until
    /// the battle UI has started the timer.
    /// </summary>
    void OnFocusGame(bool isFocus, long timestap)
    {
        if (isUIReady)
        {
            if(isFocus)
            {
                if(focusTime != 0 && (timestap - focusTime) >= curCountDownTime)
                {
                    if(lblTime != null)
                    {
                        lblTime.text = ConstStringTable.GetTimeIntern(0) + ":" + ConstStringTable.GetTimeIntern(0);
                    }
                    TimeOver();
                }
                else if(focusTime != 0)
                {
                    curCountDownTime -= timestap - focusTime;
                    elapse.Begin((int)curCountDownTime, lblTime, TimeOver, true, true);
                }
            }
            else
            {
                // Save what is left before stopping the timer, so the focus-regain branch can
                // subtract the time spent away from it.
                curCountDownTime = elapse.GetLeftTime();
                elapse.End();
                focusTime = timestap;                
            }
        }
    }

    /// <summary>
    /// Handles the owner's death. It records the death on the victim and the kill and combo on the
    /// attacker, re-ranks the players, opens the reborn panel about the killer and checks the end
    /// condition.
    /// </summary>
    void onMSG_PLAYER_DEATH(Agent agent, AgentActionDeath actionDeath)
    {
        if(isGameOver)
        {
            return;
        }
        if(IsFirstBlood)
        {
            IsFirstBlood = false;
            SoundMgr.Instance.PlayClip("firstBlood");
        }

        // Record the death before the ranking is rebuilt, because SortPVPEntity breaks ties
        // between equal kill counts by deaths.
        PVPEntity entity = agentEntityDict[agent];
        entity.AddDead(actionDeath.Attacker, agent, actionDeath.BodyPart);

        PVPEntity killingEntity = agentEntityDict[actionDeath.Attacker];

        killingEntity.AddOneCombo(5);
        killingEntity.AddKill(actionDeath.Attacker, agent, actionDeath.BodyPart);

        MatchPlayer deadPlayer = entityDict[entity];
        MatchPlayer killPlayer = entityDict[killingEntity];
        uiBattleInfo.ShowDeathInfo(killPlayer.name, TeamType.Bad, deadPlayer.name, TeamType.Bad, killingEntity.comboCount);

        SortPVPEntity();
        // OnLoadReborn reads the death just added to the owner's deadList to find the killer.
        UIManager.Instance.LoadUI("UI/Prefab/PVPReborn", OnLoadReborn);
        uiBattleInfo.SetBanditKill(firstKillCount);
        CheckGameOver();
    }

    /// <summary>
    /// Handles a non-owner death. It does the same bookkeeping as the owner-death handler and
    /// additionally counts owner kills and timed-challenge progress when the owner made the kill.
    /// </summary>
    void onMSG_ENEMY_DEATH(Agent agent, AgentActionDeath actionDeath)
    {
        if (isGameOver)
        {
            return;
        }
        if (IsFirstBlood)
        {
            IsFirstBlood = false;
            SoundMgr.Instance.PlayClip("firstBlood");
        }

        PVPEntity entity = agentEntityDict[agent];
        entity.AddDead(actionDeath.Attacker, agent, actionDeath.BodyPart);

        PVPEntity killingEntity = agentEntityDict[actionDeath.Attacker];

        killingEntity.AddOneCombo(5);
        killingEntity.AddKill(actionDeath.Attacker, agent, actionDeath.BodyPart);

        
        MatchPlayer deadPlayer = entityDict[entity];
        MatchPlayer killPlayer = entityDict[killingEntity];
        if (actionDeath.Attacker.IsOwner)
        {
            ownerKillCount++;
            uiBattleInfo.SetPoliceKill(ownerKillCount);
            uiBattleInfo.ShowDeathInfo(killPlayer.name, TeamType.Good, deadPlayer.name, TeamType.Bad, killingEntity.comboCount);
            uiBattleInfo.PlayKill(killingEntity);
            OperateCenter.Instance.AddChallengeSaveMissionComplate(OperateCenter.Instance.TimedChallengeActiveId, 1, EnmActiveType.EnmActiveTypeTimedChallengeKill);
            // A headshot kill by the owner adds a second challenge increment on top of the plain
            // kill.
            if (actionDeath.BodyPart == BodyPart.Head)
                OperateCenter.Instance.AddChallengeSaveMissionComplate(OperateCenter.Instance.TimedChallengeActiveId, 1, EnmActiveType.EnmActiveTypeTimedChallengeHeadshot);
        }
        else
        {
            uiBattleInfo.ShowDeathInfo(killPlayer.name, TeamType.Bad, deadPlayer.name, TeamType.Bad, killingEntity.comboCount);
        }

        SortPVPEntity();
        // The bandit counter shows the leader's kill count, which can be any player's, including
        // the owner's.
        uiBattleInfo.SetBanditKill(firstKillCount);
        CheckGameOver();
    }

    void StartTimer(int lTime)
    {
        if(elapse != null)
        {
            leftTime = lTime;
            elapse.Begin(leftTime, lblTime, this.TimeOver, true, true);
        }
    }

    /// <summary>
    /// Timer callback that ends the match. The guard stops a second end when the kill target
    /// already finished it.
    /// </summary>
    void TimeOver()
    {
        if (isGameOver)
        {
            return;
        }
        GameOver();
        DataStatistics.StatisticsLuanDou(LevelType.Level_Melee_type, ClearanceType.TimeOunt, ownerKillCount);
    }

    /// <summary>
    /// Fires when the leader's kills reach successKill. Statistics record a player victory only
    /// when the owner's own count has reached the target.
    /// </summary>
    void CheckGameOver()
    {
        
        if (firstKillCount >= successKill )
        {
            GameOver();
            if(ownerKillCount >= successKill)
            {
                DataStatistics.StatisticsLuanDou(LevelType.Level_Melee_type, ClearanceType.PlayerVictory, ownerKillCount);
            }
            else
            {
                DataStatistics.StatisticsLuanDou(LevelType.Level_Melee_type, ClearanceType.EnemyVictory, ownerKillCount);
            }
        }
    }

    void GameOver()
    {
        // Ties count as a win. For example, owner 12 and leader 12 gives 12 ≥ 12, which sets
        // isOwnWin.
        isOwnWin = ownerKillCount >= firstKillCount;
        if(!isGameOver)
        {
            isGameOver = true;
        }
        if (!CanShowClearance)
        {
            CanShowClearance = true;
        }

        uiBattleInfo.sprMissionSuccess.SetActive(isOwnWin);
        uiBattleInfo.srpMissionDefeat.SetActive(!isOwnWin);

        // MeleeEnemyMgrComp listens for this message and stops respawning agents.
        Messenger.Broadcast<LevelType,int>("MSG_BATTLE_VICTORY", LevelSys.Instance.GetLevelType(), LevelSys.Instance.GetCurLevelID() );
    }

    /// <summary>
    /// Ranks by kill count descending (the negated CompareTo) and breaks ties by fewer deaths. For
    /// example, A with 5/2 and B with 5/1 rank B first. It then caches the leader's kills for
    /// CheckGameOver and GameOver.
    /// </summary>
    void SortPVPEntity()
    {
        entityList.Sort((x,y) => 
        {
            int compare = x.killList.Count;
            if (-compare.CompareTo(y.killList.Count) != 0)
            {
                compare = x.killList.Count;
                return -compare.CompareTo(y.killList.Count);
            }
            else
            {
                return x.deadList.Count.CompareTo(y.deadList.Count);
            }
        });
        firstKillCount = entityList[0].killList.Count;
    }

    /// <summary>
    /// The melee battle UI is loaded only after the shared battle UI reports it is ready;
    /// OnLoadPVPBatlleUI then starts the match timer.
    /// </summary>
    void onMSG_BATTLEUI_INITED()
    {
        BattleMgr.Ins.ShowPVPPanel();
        UIManager.Instance.LoadUI("UI/Prefab/PVPBattle", OnLoadPVPBatlleUI);
    }

    /// <summary>
    /// Finds the owner's latest killer from the last deadList entry and counts how many kills in
    /// that killer's list hit the owner. It relies on the owner having at least one recorded death.
    /// </summary>
    void OnLoadReborn(UIBase obj)
    {
        uiPVPReborn = obj as UIPVPReborn;

        Agent own = LevelSys.Instance.GetHero();
        PVPEntity ownEntity = agentEntityDict[own];
        Agent enemyAgent = ownEntity.deadList[ownEntity.deadList.Count -1].attack;
        PVPEntity enemyEntity = agentEntityDict[enemyAgent];

        int count = enemyEntity.killList.Count;
        int killing = 0;
        for (int i = 0; i< count; i++)
        {
            if(enemyEntity.killList[i].dead == own)
            {
                killing++;
            }
        }

        MatchPlayer enemyPlayer = entityDict[enemyEntity];
        uiPVPReborn.lblKillNumber.text = ConstStringTable.GetNumIntern(killing);
        uiPVPReborn.lblLevel.text = "Lv." + ConstStringTable.GetNumIntern(enemyPlayer.level);
        uiPVPReborn.lblName.text = enemyPlayer.name;
        uiPVPReborn.lblGunName.text = enemyAgent.BlackBoard.GunData.WeaponConfig.weaponName;
        UIHelper.SetTexture(uiPVPReborn.txtGun, enemyAgent.BlackBoard.GunData.WeaponConfig.weaponPic);
        uiPVPReborn.OnFinish = ClosePVPReborn;
        // The panel closes itself through OnFinish when its 5-second countdown ends.
        uiPVPReborn.StartCountDown(5);
   }

    void ClosePVPReborn()
    {
        if(uiPVPReborn != null)
        {
            uiPVPReborn.Close(20f);
            uiPVPReborn = null;
        }
    }
    /// <summary>
    /// Switches the panel to its melee background, makes that background open the match-info window
    /// on click, and starts the timer. isUIReady is set last, so focus changes are ignored until
    /// the timer exists.
    /// </summary>
    void OnLoadPVPBatlleUI(UIBase obj)
    {
        uiBattleInfo = obj as UIPVPBattleInfo;

        uiBattleInfo.sprBgPVP.SetActive(false);
        uiBattleInfo.sprBgMelee.SetActive(true);
        UIEventListener.Get(uiBattleInfo.sprBgMelee).onClick += new UIEventListener.VoidDelegate(LoadMatchInfoUI);
        lblTime = uiBattleInfo.GetMatchTimeLabel();
        uiBattleInfo.SetTotalKill(successKill);
        uiBattleInfo.SetPoliceKill(0);
        uiBattleInfo.SetBanditKill(0);
        StartTimer(gameTime);
        isUIReady = true;
    }

    void LoadMatchInfoUI(GameObject go)
    {
        UIManager.Instance.LoadUI("UI/Prefab/MeleeMatchInfo",OnLoadMeleeMatchInfo);
    }

    /// <summary>
    /// Fills one row per entity in the current ranking order. The prefab needs at least
    /// entityList.Count items.
    /// </summary>
    void OnLoadMeleeMatchInfo(UIBase obj)
    {
        uiMatchInfo = obj as UIMeleeMatchInfo;

        uiMatchInfo.lblTargetNum.text = ConstStringTable.GetNumIntern(successKill);

        int count = entityList.Count;
        for (int i = 0; i < count; i++)
        {
            MatchPlayer player = entityDict[entityList[i]];
            uiMatchInfo.matchInfoItems[i].UpdateItem(player.isOwn, player.name, entityList[i].killList.Count, entityList[i].deadList.Count);
        }

        UIEventListener.Get(uiMatchInfo.btnClose).onClick += new UIEventListener.VoidDelegate(ClosePVPMatchInfo);
    }

    /// <summary>
    /// Unhooks the close handler that was added when the window opened, so reopening the window
    /// does not stack handlers. It accepts a null sender for internal calls.
    /// </summary>
    void ClosePVPMatchInfo(GameObject go)
    {
        UIEventListener.Get(uiMatchInfo.btnClose).onClick -= ClosePVPMatchInfo;
        uiMatchInfo.Close(20f);
        uiMatchInfo = null;
    }


    /// <summary>
    /// Adds the same LevelSys bonus to both gold and exp, grants both, and marks the current leader
    /// as MVP. The owner's MVP flag is therefore true only if the owner ranks first. It then
    /// reports the result with request type 2; the reply arrives in OnEndFightRes.
    /// </summary>
    void LoadPVPClearanceUI()
    {
        curLevelAttr.rewardGold = (int)(curLevelAttr.rewardGold + LevelSys.Instance.GetBonus(isOwnWin, ownerKillCount));
        curLevelAttr.rewardExp = (int)(curLevelAttr.rewardExp + LevelSys.Instance.GetBonus(isOwnWin, ownerKillCount));

        GoodsFactory.AddGoods(GoodsFactory.Goods(GoodsFactory.Types.TFire_Gold, 2222, curLevelAttr.rewardGold));
        ExpLevelMgr.Instance.AddExp(curLevelAttr.rewardExp);
        Agent own = LevelSys.Instance.GetHero();
        PVPEntity ownEntity = agentEntityDict[own];
        entityList[0].MVP = true;
        CSEndFightReq req = new CSEndFightReq();
        req.is_victory = isOwnWin;
        req.kill_num = ownEntity.killList.Count;
        req.die_num = ownEntity.deadList.Count;
        req.is_mvp = ownEntity.MVP;
        req.type = 2;
        HttpHelper.HH.SendMsg(CSCmdType.CS_END_FIGHT_REQ, req);
    }

    #region endpacket
    /// <summary>
    /// Only RetCode 0 leads to the clearance window. A failed code (with a tip when a body exists)
    /// or a null message closes the battle UI and goes straight back to scene 0.
    /// </summary>
    void OnEndFightRes(Message message)
    {
        if (message != null)
		{
			var response=message.Body<CSEndFightRes>();
			if(response!=null && response.RetCode == 0)
			UIManager.Instance.LoadUI ("UI/Prefab/MeleeClearance", OnLoadMeleeClearanceUI);
		    else
			{
				if (response != null)
				TipMgr.Instance.SetNetTipInfo (response.RetCode);
				CloseBattleUI ();
				HallSys.Instance.GotoScene (0);
			}
		}
		else {
			CloseBattleUI ();
			HallSys.Instance.GotoScene (0);
		}
    }

    #endregion

    /// <summary>
    /// Rows follow the final ranking, with rank i+1 and the text "kills/deaths". For example, 7
    /// kills and 3 deaths shows "7/3". The reward shown already includes the bonus added in
    /// LoadPVPClearanceUI.
    /// </summary>
    void OnLoadMeleeClearanceUI(UIBase obj)
    {
        CloseBattleUI();
        AISystem.Instance.PauseAllAI();

        clearance = obj as UIMeleeClearance;
        int count = entityList.Count;
        for (int i = 0; i < count; i++)
        {
            MatchPlayer player = entityDict[entityList[i]];
            string lvl = "Lv." + player.level;
            string num = entityList[i].killList.Count + "/" + entityList[i].deadList.Count;
            clearance.clearTeamItems[i].UpdateItem(player.name, lvl, num, (i + 1).ToString());
            clearance.clearTeamItems[i].SetOwn(player.isOwn);
            clearance.clearTeamItems[i].SetMVP(entityList[i].MVP);
        }
        clearance.SetReward(curLevelAttr.rewardExp, curLevelAttr.rewardGold);
        SetMasterDrop();
        int collectType = 6;
        SetCollectActiveDrop(clearance,collectType);
        clearance.CheckIsCloseDropGo();
        // Assigns rather than adds, so the return button has this single click handler.
        UIEventListener.Get(clearance.btnReturn).onClick = ReturnMain;
    }

    void SetMasterDrop()
    {
        // A randomReward of 0 means the level has no extra drop; any other value keys into
        // DropConfigDB.
        int dropID = curLevelAttr.randomReward;
        if(dropID != 0)
        {
            GoodsFactory.GoodsStandard standard = DropMgr.GetDropGoods(DataCenter.Instance.DropConfigDB[dropID]);
            clearance.SetDrop(standard);
            GoodsFactory.AddGoods(standard);
        }
    }

    void ReturnMain(GameObject go)
    {
        if(clearance != null)
        {
            clearance.gameObject.SetActive(false);
            clearance.Close(20f);           
            clearance = null;
        }
        HallSys.Instance.GotoScene(0);
    }

    /// <summary>
    /// Closes whichever battle-time windows are still open, so it can run from the clearance load
    /// or the exit message whatever windows were shown.
    /// </summary>
    void CloseBattleUI()
    {
        if(uiMatchInfo != null)
        {
            ClosePVPMatchInfo(null);
        }
        if(uiBattleInfo != null)
        {
            uiBattleInfo.Close(20f);
            uiBattleInfo = null;
        }
        if (uiPVPReborn != null)
        {
            ClosePVPReborn();
        }
        if(uiCountDown != null)
        {
            uiCountDown.Close(20f);
        }
        BattleMgr.Ins.Close();
    }

    /// <summary>
    /// The battle UI is closed only when the exit message names this level's type, but the
    /// clearance window and the scene change always happen.
    /// </summary>
    void OnBattleSetExit( LevelType type )
    {
        if ( curLevelAttr.levelType == (int)type )
        {
            CloseBattleUI();
        }
        if (clearance != null)
        {
            clearance.Close(20f);
            clearance = null;
        }
        HallSys.Instance.GotoScene(0);
    }

    /// <summary>
    /// Grants a collection-event item with probability activityReward, where a value of 0.3 gives
    /// about 30% of draws. The item used is the first one whose level_drop_type matches
    /// collectType, and nothing is granted when none matches.
    /// </summary>
    private void SetCollectActiveDrop(UIMeleeClearance meleeClearanceWindow,int collectType)
    {
        float ramdomLvl = Random.Range(0F, 1F);
        if (ramdomLvl < curLevelAttr.activityReward)
        {
            int level_drop_type = collectType;
            List<CSGetActiveCenterRes.CollectElementInfo> collectItems = OperateCenter.Instance.GetCollectNetItem(EnmActiveType.EnmActiveCollect);
            CSGetActiveCenterRes.CollectElementInfo targetInfo = null;
            for (int i = 0; i < collectItems.Count; i++ )
            {
                if (collectItems[i].level_drop_type == level_drop_type)
                {
                    targetInfo = collectItems[i];
                    break;
                }
            }
            if (targetInfo != null)
            {
                GoodsFactory.GoodsStandard goodsStandard = new GoodsFactory.GoodsStandard { GoodsID = targetInfo.id, GoodsType = (GoodsFactory.Types)targetInfo.type, Number = UIActiveMgr.GetActiveDropNumber() };
                GoodsFactory.AddGoods(goodsStandard);
                meleeClearanceWindow.SetDrop(goodsStandard);
            }
        }
    }
}
