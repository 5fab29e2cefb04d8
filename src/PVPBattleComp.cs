/*
 * Runs one team PVP match. It pairs each match player with a PVPEntity score record and each agent
 * with that record, then tallies kills, deaths and combos from death messages until a team reaches
 * the kill target or the clock runs out. Initialize registers the message and network listeners
 * that drive the match, and Uninitialize removes them. The battle UI loads after
 * MSG_BATTLEUI_INITED, and only then does the match timer start. GameOver sets flags that Update
 * turns, after a short delay, into rewards and a results screen: practice matches open it at once,
 * and scored matches open it from the server's end-of-fight reply.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Net;
using rallario;
using CodeStage.AntiCheat.ObscuredTypes;

public class PVPBattleComp : ModeCompBase
{
    /// <summary>
    /// Maps each score record to its match player; filled once in Initialize and read for names,
    /// teams, level and the own flag.
    /// </summary>
    private Dictionary<PVPEntity, MatchPlayer> entityDict = new Dictionary<PVPEntity, MatchPlayer>();
    /// <summary>
    /// Lets death messages, which carry agents, find score records; an agent missing here makes the
    /// death handlers throw KeyNotFoundException.
    /// </summary>
    private Dictionary<Agent, PVPEntity> agentEntityDict = new Dictionary<Agent, PVPEntity>();
    
    private TimeElapse elapse;
    private UILabel lblTime;
    private UIPVPBattleInfo uiBattleInfo;
    private UIMatchInfo uiMatchInfo;
    private UIPVPReborn uiPVPReborn;
    private UICountDown uiCountDown;
    private PVPEnemyMgrComp enemyMgrComp;
    private LevelAttr curLevelAttr;

    private int leftTime;
    /// <summary>
    /// Timestamp of the last focus loss; zero means focus has not been lost yet, so a focus gain
    /// without one is ignored.
    /// </summary>
    private long focusTime;
    /// <summary>
    /// Time left on the match clock, saved on focus loss and reduced by the time spent away.
    /// </summary>
    private long curCountDownTime;
    /// <summary>
    /// True from the moment the battle UI has loaded and the timer runs until CloseBattleUI; focus
    /// changes outside that span are ignored.
    /// </summary>
    private bool isUIReady;
    
    /// <summary>
    /// Match length in seconds; Initialize replaces it with the level's lifeTimeInS.
    /// </summary>
    private int gameTime = 900;
    /// <summary>
    /// Kills either team needs to end the match early; CheckGameOver compares both team totals with
    /// it.
    /// </summary>
    private int successKill = 30;
    private int goodKill;
    private int badKill;
    private bool isOwnWin;
    private bool isGameOver;

    private bool CanShowClearance;
    /// <summary>
    /// Seconds Update waits after GameOver before opening the results.
    /// </summary>
    private float delayShowClearance = 2;
    private int ownerDeadCount;
    private int ownerKillCount;
    private int addScore;
    private int totalScore;
    private PVPGrad nowGradData;

    private bool IsFirstBlood;
    private bool OwnRealive;
    /// <summary>
    /// daddyTime is the invincibility length after a revive, and passTime is the time counted
    /// toward it.
    /// </summary>
    private float daddyTime;
    private float passTime;

    public override void Initialize()
    {
        base.Initialize();
        DataStatistics.StatisticsPvpEnter(ChapterState.LoadFinish);

        m_type = ModeComponentType.COMP_PVPBATTLE;

        curLevelAttr = LevelSys.Instance.GetCurLevelAttr();
        gameTime = curLevelAttr.lifeTimeInS;
        curCountDownTime = curLevelAttr.lifeTimeInS;
        elapse = new TimeElapse();
        // The enemy manager supplies the agent for each match player below, so it must already
        // hold them when this runs.
        enemyMgrComp = LevelSys.Instance.GetPlayMode().GetComponent(ModeComponentType.COMP_ENEMYMGR) as PVPEnemyMgrComp;

        var _dataList = MatchDataMgr.Instance.GetMatchDataListByPVP();
        // One score record per match player; Dictionary.Add throws if two players resolve to the
        // same agent.
        for (int i = 0; i < _dataList.Count; i++)
        {
            PVPEntity entity = new PVPEntity();
            entityDict.Add(entity, _dataList[i]);
            agentEntityDict.Add(enemyMgrComp.GetAgent(_dataList[i]), entity);
        }

        // These listeners are the component's inputs besides Update, and each one is removed again
        // in Uninitialize.
        Messenger.AddListener("MSG_BATTLEUI_INITED", onMSG_BATTLEUI_INITED);
        Messenger.AddListener<Agent, AgentActionDeath>("MSG_ENEMY_DEATH", onMSG_ENEMY_DEATH);
        Messenger.AddListener<Agent, AgentActionDeath>("MSG_PLAYER_DEATH", onMSG_PLAYER_DEATH);
        Messenger.AddListener<Agent>("MSG_PLAYER_REALIVE", OnPlayerRealive);
        Messenger.AddListener("MSG_PVP_SET_EXIT", OnClickSettingExit);
        HttpHelper.HH.AddListener(CSCmdType.CS_END_FIGHT_RES, OnEndFightRes);

        Messenger.AddListener<bool, long>("MSG_FOUCS_TIME", OnFocusGame);
    }

    public override void Uninitialize()
    {
        elapse.End();
        base.Uninitialize();
        Messenger.RemoveListener("MSG_BATTLEUI_INITED", onMSG_BATTLEUI_INITED);
        Messenger.RemoveListener<Agent, AgentActionDeath>("MSG_ENEMY_DEATH", onMSG_ENEMY_DEATH);
        Messenger.RemoveListener<Agent, AgentActionDeath>("MSG_PLAYER_DEATH", onMSG_PLAYER_DEATH);
        Messenger.RemoveListener("MSG_PVP_SET_EXIT", OnClickSettingExit);
        HttpHelper.HH.RemoveListener(CSCmdType.CS_END_FIGHT_RES, OnEndFightRes);
        Messenger.RemoveListener<bool, long>("MSG_FOUCS_TIME", OnFocusGame);
        Messenger.RemoveListener<Agent>("MSG_PLAYER_REALIVE", OnPlayerRealive);
    }

    public override void Update()
    {
        base.Update();

        // With the default delay of 2, the results open about two seconds after the deciding kill
        // or the time-out, and only once, since the flag is cleared.
        if (CanShowClearance)
        {
            delayShowClearance -= Time.deltaTime;
            if (delayShowClearance <= 0)
            {
                ShowPVPClearance();
                CanShowClearance = false;
            }
        }

        // Combo and invincibility tracking stop once the match is decided, but the results delay
        // above keeps running.
        if (isGameOver) return;

        // Ends any combo whose comboTime is already behind the game clock, so a kill adds to a
        // combo only while that window is open.
        var enumrator = agentEntityDict.GetEnumerator();
        while (enumrator.MoveNext())
        {
            if (enumrator.Current.Value.isCombo)
            {
                if (enumrator.Current.Value.comboTime < Time.time)
                {
                    enumrator.Current.Value.ResetCombo();
                }
            }
        }

        // OwnRealive is set only when the countdown UI has loaded, so the bar runs from then until
        // passTime reaches daddyTime and the UI is closed.
        if (OwnRealive)
        {
            passTime += Time.deltaTime;

            if (passTime < daddyTime)
            {
                if (uiCountDown != null)
                {
                    uiCountDown.SetTime(passTime, daddyTime);
                }
            }
            else
            {
                OwnRealive = false;
                uiCountDown.Close(20);
                uiCountDown = null;
            }
        }
    }

    /// <summary>
    /// Forces the result without choosing an MVP, since SetMVP is not called.
    /// </summary>
    public void GM_PVP_WIN()
    {
        isOwnWin = true;
        GameOver();
    }

    public void GM_PVP_DEFEAT()
    {
        isOwnWin = false;
        GameOver();
    }

    /// <summary>
    /// Only the owner's revival shows the invincibility countdown; other agents' revivals are
    /// ignored.
    /// </summary>
    private void OnPlayerRealive(Agent agent)
    {
        if (agent.IsOwner)
        {
            UIManager.Instance.LoadUI("UI/Prefab/TimeLine", OnLoadUICountDown);

            passTime = 0;
            // The invincibility length, the base plus the PVP talent, is read from the agent's
            // blackboard when it revives. The countdown UI uses it when it finishes loading.
            daddyTime = agent.BlackBoard.baseInvincibleAdden + agent.BlackBoard.TalentAddenData.PvpInvincibleAdden();
        }
    }

    private void OnLoadUICountDown(UIBase obj)
    {
        uiCountDown = obj as UICountDown;
        uiCountDown.SetDes("无敌时间");

        // Counting in Update starts here, after the UI exists, not at the moment of revival.
        OwnRealive = true;
    }

    /// <summary>
    /// On focus loss this saves the time left and the timestamp; on focus gain it takes off the
    /// time spent away. Example: 300 left and 120 away restarts the clock at 180, while 300 or more
    /// away ends the match at once.
    /// </summary>
    private void OnFocusGame(bool isFocus, long timestap)
    {
        if (isUIReady == false) return;

        if (isFocus)
        {
            // Time away at least as long as the time left ends the match, with the label forced to
            // zero.
            if (focusTime != 0 && timestap - focusTime >= curCountDownTime)
            {
                if (lblTime != null)
                {
                    lblTime.text = ConstStringTable.GetTimeIntern(0) + ":" + ConstStringTable.GetTimeIntern(0);
                }
                TimeOver();
            }
            else if (focusTime != 0)
            {
                curCountDownTime -= (timestap - focusTime);

                elapse.Begin((int)curCountDownTime, lblTime, TimeOver, true, true);   
            }
        }
        else
        {
            // Reads the time left before stopping the timer, since the restart on focus gain needs
            // it.
            curCountDownTime = elapse.GetLeftTime();
            elapse.End();

            focusTime = timestap;
        }
    }

    private void onMSG_PLAYER_DEATH(Agent agent, AgentActionDeath actionDeath)
    {
        if (isGameOver) return;

        if (IsFirstBlood)
        {
            IsFirstBlood = false;
            SoundMgr.Instance.PlayClip("firstBlood");
        }

        ownerDeadCount++;

        var deadEntity = agentEntityDict[agent];
        deadEntity.AddDead(actionDeath.Attacker, agent, actionDeath.BodyPart);

        // AddOneCombo(5) runs before comboCount is read, so the kill feed shows the combo count
        // that includes this kill.
        var killEntity = agentEntityDict[actionDeath.Attacker];
        killEntity.AddOneCombo(5);
        killEntity.AddKill(actionDeath.Attacker, agent, actionDeath.BodyPart);

        var deadPlayer = entityDict[deadEntity];
        var killPlayer = entityDict[killEntity];

        uiBattleInfo.ShowDeathInfo(killPlayer.name, killPlayer.teamType, deadPlayer.name, deadPlayer.teamType, killEntity.comboCount);

        // Team totals follow the killer's team: a kill by a Good player raises the police count,
        // any other raises the bandit count.
        if (killPlayer.teamType == TeamType.Good)
        {
            goodKill++;
            uiBattleInfo.SetPoliceKill(goodKill);

        }
        else
        {
            badKill++;
            uiBattleInfo.SetBanditKill(badKill);
        }

        CheckGameOver();

        // Requested after the records are updated, because OnLoadReborn reads the last entry of
        // the owner's deadList to find the killer.
        UIManager.Instance.LoadUI("UI/Prefab/PVPReborn", OnLoadReborn);
    }

    private void onMSG_ENEMY_DEATH(Agent agent, AgentActionDeath actionDeath)
    {
        if (isGameOver) return;

        if (IsFirstBlood)
        {
            IsFirstBlood = false;
            SoundMgr.Instance.PlayClip("firstBlood");
        }

        var deadEntity = agentEntityDict[agent];
        deadEntity.AddDead(actionDeath.Attacker, agent, actionDeath.BodyPart);

        var killEntity = agentEntityDict[actionDeath.Attacker];
        killEntity.AddOneCombo(5);
        killEntity.AddKill(actionDeath.Attacker, agent, actionDeath.BodyPart);

        var deadPlayer = entityDict[deadEntity];
        var killPlayer = entityDict[killEntity];

        uiBattleInfo.ShowDeathInfo(killPlayer.name, killPlayer.teamType, deadPlayer.name, deadPlayer.teamType , killEntity.comboCount);

        // Only the owner's kills raise ownerKillCount, which feeds the reward bonus and the stored
        // match data.
        if (actionDeath.Attacker.IsOwner)
        {
            ownerKillCount++;
            uiBattleInfo.PlayKill(killEntity);
        }

        if (killPlayer.teamType == TeamType.Good)
        {
            goodKill++;
            uiBattleInfo.SetPoliceKill(goodKill);
            
        }
        else
        {
            badKill++;
            uiBattleInfo.SetBanditKill(badKill);
        }

        CheckGameOver();
    }

    /// <summary>
    /// Starts the countdown shown on lblTime that calls TimeOver at zero; does nothing if elapse
    /// was never created.
    /// </summary>
    private void StartTimer(int lTime)
    {
        if (elapse != null)
        {
            leftTime = lTime;
            elapse.Begin(leftTime, lblTime, TimeOver, true, true);
        }
    }

    private void TimeOver()
    {
        if (isGameOver) return;

        // On time-out, the team with more kills wins and a tie goes to Good; SetMVP also sets
        // isOwnWin when the owner is on that team.
        if (goodKill > badKill)
        {
            SetMVP(TeamType.Good);
        }
        else if (goodKill < badKill)
        {
            SetMVP(TeamType.Bad);
        }
        else
        {
            SetMVP(TeamType.Good);
        }

        GameOver();

    }

    /// <summary>
    /// Reaching successKill ends the match at once, with Good checked first.
    /// </summary>
    private void CheckGameOver()
    {
        if (goodKill >= successKill)
        {
            SetMVP(TeamType.Good);
            GameOver();
        }
        else if (badKill >= successKill)
        {
            SetMVP(TeamType.Bad);
            GameOver();
        }
    }

    /// <summary>
    /// Marks MVPs on the given team and sets isOwnWin if the own player is on it. After sorting,
    /// adjacent records are compared from the top: the leader is MVP unless it ties the next record
    /// on both kills and deaths, in which case both are marked and the walk goes on. Example:
    /// kills/deaths 5/2, 5/2, 3/0 marks the first two, then stops at 5 against 3. A team with one
    /// record gets no MVP, because the loop never runs.
    /// </summary>
    private void SetMVP(TeamType teamType)
    {
        List<PVPEntity> list = new List<PVPEntity>();

        var enumrator = entityDict.GetEnumerator();
        while (enumrator.MoveNext())
        {
            if (teamType == enumrator.Current.Value.teamType)
            {
                list.Add(enumrator.Current.Key);

                if (enumrator.Current.Value.isOwn)
                {
                    isOwnWin = true;
                }
            }
        }
        enumrator.Dispose();

        //先排击杀, 再排被击杀

        list.Sort((x, y) =>
        {
            // The minus applies to the CompareTo result, so kills sort from high to low, and equal
            // kills put fewer deaths first.
            if (-x.killList.Count.CompareTo(y.killList.Count) == 0)
            {
                return x.deadList.Count.CompareTo(y.deadList.Count);
            }

            return -x.killList.Count.CompareTo(y.killList.Count);
        });

        for (int i = 1; i < list.Count; i++)
        {
            if (list[i - 1].killList.Count > list[i].killList.Count)
            {
                list[i - 1].MVP = true;
                break;
            }
            else if (list[i - 1].deadList.Count < list[i].deadList.Count)
            {
                list[i - 1].MVP = true;
                break;
            }
            else if (list[i - 1].deadList.Count > list[i].deadList.Count)
            {
                list[i].MVP = true;
                break;
            }
            else
            {
                list[i - 1].MVP = true;
                list[i].MVP = true;
            }
        }
    }

    /// <summary>
    /// The flags only arm the delayed results in Update; the banner shown follows isOwnWin, which
    /// SetMVP or the GM methods set before this call.
    /// </summary>
    private void GameOver()
    {
        if (isGameOver == false)
        {
            isGameOver = true;
        }

        if (CanShowClearance == false)
        {
            CanShowClearance = true;
        }

        if (uiBattleInfo != null)
        {
            if (uiBattleInfo.sprMissionSuccess != null)
            {
                uiBattleInfo.sprMissionSuccess.SetActive(isOwnWin);
            }

            if (uiBattleInfo.srpMissionDefeat != null)
            {
                uiBattleInfo.srpMissionDefeat.SetActive(!isOwnWin);
            }
        }

        // Broadcast with the level type and id whether the owner won or lost.
        Messenger.Broadcast("MSG_BATTLE_VICTORY", LevelSys.Instance.GetLevelType(), LevelSys.Instance.GetCurLevelID());
    }

    //-------------------------------事件-------------------------------------
    private void onMSG_BATTLEUI_INITED()
    {
        DataStatistics.StatisticsPvpInfor(PvpState.Enter, (int)MatchDataMgr.Instance.saveMatchData.Score, 0, 0);

        //显示UI
        BattleMgr.Ins.ShowPVPPanel();
        UIManager.Instance.LoadUI("UI/Prefab/PVPBattle", OnLoadPVPBatlleUI);
    }

    private void OnLoadReborn(UIBase obj)
    {
        // Fills the revive panel with the owner's latest killer, the attacker in the last entry of
        // the owner's deadList. The kill number counts how many of that killer's kills were on the
        // owner: a killer with three kills, two on the owner, shows 2.
        uiPVPReborn = obj as UIPVPReborn;

        //查找击杀我的Enemy

        var ownerAgent = LevelSys.Instance.GetHero();
        var ownerEntity = agentEntityDict[ownerAgent];
        var killerAgent = ownerEntity.deadList[ownerEntity.deadList.Count - 1].attack;
        var killEntity = agentEntityDict[killerAgent];

        int killCount = killEntity.killList.Count;

        int succKillNum = 0;

        for (int i = 0; i < killCount; i++)
        {
            if (killEntity.killList[i].dead == ownerAgent)
            {
                succKillNum++;
            }
        }

        var player = entityDict[killEntity];

        uiPVPReborn.lblKillNumber.text = ConstStringTable.GetNumIntern(succKillNum);
        uiPVPReborn.lblLevel.text = "Lv." + ConstStringTable.GetNumIntern(player.level);
        uiPVPReborn.lblName.text = player.name;
        uiPVPReborn.lblGunName.text = killerAgent.BlackBoard.GunData.WeaponConfig.weaponName;
        UIHelper.SetTexture(uiPVPReborn.txtGun, killerAgent.BlackBoard.GunData.WeaponConfig.weaponPic, false);

        // The panel closes itself through ClosePVPReborn when StartCountDown finishes.
        uiPVPReborn.OnFinish = ClosePVPReborn;

        uiPVPReborn.StartCountDown(5);
    }

    private void ClosePVPReborn()
    {
        if (uiPVPReborn != null)
        {
            uiPVPReborn.Close(20);
            uiPVPReborn = null;
        }
    }

    private void OnLoadPVPBatlleUI(UIBase obj)
    {
        // Once the battle UI exists, the label the timer writes to is known, so the match timer
        // starts here and focus handling is turned on.
        uiBattleInfo = obj as UIPVPBattleInfo;

        uiBattleInfo.sprBgPVP.SetActive(true);
        uiBattleInfo.sprBgMelee.SetActive(false);

        // Tapping the PVP banner opens the scoreboard.
        UIEventListener.Get(uiBattleInfo.sprBgPVP).onClick += LoadMatchInfoUI;

        lblTime = uiBattleInfo.GetMatchTimeLabel();

        uiBattleInfo.SetTotalKill(successKill);
        uiBattleInfo.SetPoliceKill(goodKill);
        uiBattleInfo.SetBanditKill(badKill);

        StartTimer(gameTime); //计时开始
        isUIReady = true;
    }

    private void LoadMatchInfoUI(GameObject go)
    {
        UIManager.Instance.LoadUI("UI/Prefab/PVPMatchInfo", OnLoadPVPMatchInfo);
    }

    private void OnLoadPVPMatchInfo(UIBase obj)
    {
        uiMatchInfo = obj as UIMatchInfo;

        uiMatchInfo.lblMode.text = MatchDataMgr.Instance.GetMatchType() == MatchDataMgr.MatchType.PVP ? "积分模式" : "练习模式";
        uiMatchInfo.lblMapName.text = curLevelAttr.name;

        var enumrator = entityDict.GetEnumerator();
        int index = 0;
        while (enumrator.MoveNext())
        {
            // Rows are filled in dictionary enumeration order, one per record, so the prefab needs
            // at least as many items as match players.
            uiMatchInfo.matchInfoItems[index].UpdateItem(
                enumrator.Current.Value.isOwn,
                enumrator.Current.Value.name,
                enumrator.Current.Key.killList.Count,
                enumrator.Current.Key.deadList.Count);

            index++;
        }
        enumrator.Dispose();

        // Added on each open and removed in ClosePVPMatchInfo, so repeated opens do not stack
        // handlers.
        UIEventListener.Get(uiMatchInfo.btnClose).onClick += ClosePVPMatchInfo;

    }

    private void ClosePVPMatchInfo(GameObject go)
    {
        UIEventListener.Get(uiMatchInfo.btnClose).onClick -= ClosePVPMatchInfo;

        uiMatchInfo.Close(20);

        uiMatchInfo = null;
    }

    private void ShowPVPClearance()
    {
        // Adds the level bonus, based on the result and the owner's kills, to both gold and
        // experience and grants them. The totals are written back to curLevelAttr, which the
        // results screen later shows.
        DataStatistics.changeType = ChangeType.PvpReward;
        //增加经验和金钱
        curLevelAttr.rewardGold = (int)(curLevelAttr.rewardGold + LevelSys.Instance.GetBonus(isOwnWin, ownerKillCount));
        curLevelAttr.rewardExp = (int)(curLevelAttr.rewardExp + LevelSys.Instance.GetBonus(isOwnWin, ownerKillCount));

        CurrencyMgr.Instance.AddGold(curLevelAttr.rewardGold);
        ExpLevelMgr.Instance.AddExp(curLevelAttr.rewardExp);

        var ownerAgent = LevelSys.Instance.GetHero();
        var ownerEntity = agentEntityDict[ownerAgent];

        MatchDataMgr.Instance.SetLocalData(ownerKillCount, ownerEntity.MVP, isOwnWin);
        
        if (MatchDataMgr.Instance.GetMatchType() == MatchDataMgr.MatchType.Practice)
        {
            //显示结算界面
            UIManager.Instance.LoadUI("UI/Prefab/PVPClearance", OnLoadPVPClearanceUI);

            var gunName = "练习赛:" + ownerAgent.BlackBoard.ModelData.PAttr.heroModel;
            var score = goodKill + "-" + badKill;

            if (isOwnWin)
            {
                DataStatistics.StatistcsPVP_Battle(gunName, ChapterState.Success, score);
            }
            else
            {
                DataStatistics.StatistcsPVP_Battle(gunName, ChapterState.Failure, score);
            }
        }
        else
        {
            // The request carries the owner's kill and death counts and MVP flag; the reply is
            // handled in OnEndFightRes, which opens the results.
            CSEndFightReq req = new CSEndFightReq();
            req.is_victory = isOwnWin;
            req.kill_num = ownerEntity.killList.Count;
            req.die_num = ownerEntity.deadList.Count;
            req.is_mvp = ownerEntity.MVP;
            req.type = 1;
            HttpHelper.HH.SendMsg(global::rallario.CSCmdType.CS_END_FIGHT_REQ, req, true);

            var gunName = "PVP:" + ownerAgent.BlackBoard.ModelData.PAttr.heroModel;
            var score = goodKill + "-" + badKill;

            if (isOwnWin)
            {
                DataStatistics.StatistcsPVP_Battle(gunName, ChapterState.Success, score);
            }
            else
            {
                DataStatistics.StatistcsPVP_Battle(gunName, ChapterState.Failure, score);
            }
        }
    }

    void OnEndFightRes(Net.Message message)
    {
        // A reply with RetCode 0 stores the score change and new total for the results screen. Any
        // other reply, or none, returns to the hall without results, with a tip when a code is
        // present.
        if (message != null)
        {
            var rsp = message.Body<CSEndFightRes>();
            if (rsp != null && rsp.RetCode == 0)
            {
                addScore = rsp.score;
                totalScore = rsp.total_score;
                MatchDataMgr.Instance.SetScore(rsp.total_score);
                //显示结算界面
                UIManager.Instance.LoadUI("UI/Prefab/PVPClearance", OnLoadPVPClearanceUI);
            }
            else
            {
                if (rsp != null)
                {
                    TipMgr.Instance.SetNetTipInfo(rsp.RetCode);
                }

                HallSys.Instance.GotoScene(GameSceneType.Hall);
            }
        }
        else
        {
            HallSys.Instance.GotoScene(GameSceneType.Hall);
        }
    }

    private void ReturnMain(GameObject go)
    {
        if (isOwnWin)
        {
            DataStatistics.StatisticsPvpEnter(ChapterState.SuccessExit);
        }
        else
        {
            DataStatistics.StatisticsPvpEnter(ChapterState.FailureExit);
        }
        SoundMgr.Instance.PlayClip("Click");

        if (clearance != null)
        {
            clearance.gameObject.SetActive(false);
            clearance.Close(20);
            clearance = null;
        }

        HallSys.Instance.GotoScene(GameSceneType.Hall);
    }

    UIPVPClearance clearance;

    private void OnLoadPVPClearanceUI(UIBase obj)
    {
        // Closes the battle UI and pauses all AI before filling the results, so nothing keeps
        // fighting behind the screen.
        CloseBattleUI();
        AISystem.Instance.PauseAllAI();

        clearance = obj as UIPVPClearance;
        clearance.SetTitle(isOwnWin);
        clearance.SetPoliceKill(goodKill);
        clearance.SetBanditKill(badKill);
        clearance.SetTeamKill(entityDict, LevelSys.Instance.GetHero().WeaponComponent.CurrentWeapon);

        // The rewards pass through ObscuredFloat from the anti-cheat library before being cast
        // back to int for display.
        ObscuredFloat exp = (float)curLevelAttr.rewardExp;
        ObscuredFloat gold = (float)curLevelAttr.rewardGold;

        clearance.SetReward((int)(float)exp, (int)(float)gold, addScore, totalScore);
        

        // Rank-up checks run only for scored matches, the only ones with a server score.
        if (MatchDataMgr.Instance.GetMatchType() == MatchDataMgr.MatchType.PVP)
        {
            CheckPVPHaveGradUP();
        }

        UIEventListener.Get(clearance.goReturn).onClick = ReturnMain;

        Messenger.Broadcast("MSG_PVP_BATTLE_FINISH");

        // Drops are rolled only on a win; a loss hides the drop area.
        if (isOwnWin)
        {
            SdkSys.Instance.RequestPush("pvpagainst_successPush", LevelSys.Instance.GetCurLevelAttr().id_sta.ToString());
            DataStatistics.StatisticsPvpInfor(PvpState.Success, totalScore, ownerKillCount, ownerDeadCount);
            //pvp 胜利 掉落判定
            SetLevelDrop(clearance);
            //pvp 战场收集 type 定5
            int type = 5;
            SetCollectActiveDrop(clearance, type);
            clearance.CheckIsCloseDropGo();
        }
        else
        {
            SdkSys.Instance.RequestPush("pvpagainst_failPush", LevelSys.Instance.GetCurLevelAttr().id_sta.ToString());
            clearance.goDrop.SetActive(false);
            DataStatistics.StatisticsPvpInfor(PvpState.Failer, totalScore, ownerKillCount, ownerDeadCount);
        }
    }

    void SetLevelDrop(UIPVPClearance pvpClearanceWindow)
    {
        //设置掉落的物品信息
        int dropId = curLevelAttr.randomReward;
        DropConfig dropConfig = null;
        if (dropId > 0)
        {
            dropConfig = DataCenter.Instance.DropConfigDB[dropId];
        }
        if (dropConfig != null)
        {
            var standard = DropMgr.GetDropGoods(dropConfig);
            if (standard.Number > 0)
            {
                pvpClearanceWindow.SetDrop(standard);

                //把装备放入物品库
                GoodsFactory.AddGoods(standard);
            }
        }
    }
    void SetCollectActiveDrop(UIPVPClearance pvpClearanceWindow, int collectType)
    {
        // Gives the item with probability activityReward, so 0.25 gives it on about a quarter of
        // wins. The first collect entry whose level_drop_type equals collectType is used, and
        // nothing is given if none matches.
        float ran = UnityEngine.Random.Range(0f, 1f);
        if (ran < curLevelAttr.activityReward)
        {
            int dropType = collectType;
            List<CSGetActiveCenterRes.CollectElementInfo> list = OperateCenter.Instance.GetCollectNetItem(rallario.EnmActiveType.EnmActiveCollect);
            CSGetActiveCenterRes.CollectElementInfo curInfo = null;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].level_drop_type == dropType)
                {
                    curInfo = list[i];
                    break;
                }
            }
            if (curInfo != null)
            {
                GoodsFactory.GoodsStandard goods = new GoodsFactory.GoodsStandard();
                goods.GoodsID = curInfo.id;
                goods.GoodsType = (GoodsFactory.Types)curInfo.type;
                goods.Number = UIActiveMgr.GetActiveDropNumber();
                GoodsFactory.AddGoods(goods);
                pvpClearanceWindow.SetDrop(goods);
            }
        }
    }


    void CheckPVPHaveGradUP()
    {
        // Finds the grade i that held the score before this match, then scans higher grades from
        // the top; if the new total reaches any of them, a rank-up is shown. Example: grades
        // 0-100, 100-200 and 200-300, with a total of 120 after +50, give a previous score of 70
        // in grade 0, and 120 reaches 100, so grade 1 is shown.
        if (addScore > 0)
        {
            int lastScore = totalScore - addScore;
            MatchDataMgr.Instance.SetCurMatchDataHighestScore(totalScore);
            List<PVPGrad> pvpGradList = DataCenter.Instance.PVPGradDB.GetAllList();
            if (pvpGradList != null && pvpGradList.Count > 0)
            {
                for (int i = 0; i < pvpGradList.Count; i++)
                {
                    if (lastScore >= pvpGradList[i].pointDown && lastScore < pvpGradList[i].pointUp)
                    {
                        for (int j = pvpGradList.Count - 1; j > i; j--)
                        {
                            if (totalScore >= pvpGradList[j].pointDown)
                            {
                                // The grade shown is always the one right after the old grade.
                                nowGradData = pvpGradList[i + 1];
                                OnLoadPvpUpRand();
                                break;
                            }
                        }
                        break;
                    }

                }
            }
        }
    }
    UIPVPUpRand pvpUpRandUI;
    void OnLoadPvpUpRand()
    {
        UIManager.Instance.LoadUI("UI/Prefab/PvpUpRand", OnLoadPvpUpRandFinish);
    }
    void OnLoadPvpUpRandFinish(UIBase obj)
    {
        pvpUpRandUI = obj as UIPVPUpRand;
        pvpUpRandUI.ReFreshUI(nowGradData);
        UIEventListener.Get(pvpUpRandUI.bg).onClick = ClickBgClose;
    }
    void ClickBgClose(GameObject go)
    {
        pvpUpRandUI.Close(20);
    }

    //---------------通用-----------------

    private void CloseBattleUI()
    {
        // Closes every battle overlay still open and clears isUIReady, so later focus changes no
        // longer touch the timer.
        if (uiMatchInfo != null)
        {
            ClosePVPMatchInfo(null);
        }

        if (uiBattleInfo != null)
        {
            uiBattleInfo.Close(20);
            uiBattleInfo = null;
        }

        if (uiPVPReborn != null)
        {
            ClosePVPReborn();
        }

        if (uiCountDown != null)
        {
            uiCountDown.Close(20);
        }

        BattleMgr.Ins.Close();
        isUIReady = false;
    }

    private void OnClickSettingExit()
    {
        // Leaving through settings skips results, rewards and the server report.
        CloseBattleUI();
        HallSys.Instance.GotoScene(GameSceneType.Hall);
    }
}
