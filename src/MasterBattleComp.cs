/*
 * Runs scoring, the match clock and the end-of-match flow for a free-for-all kill race among
 * MasterActor participants. Initialize pairs each actor with a PVPEntity and stores the pair in
 * two dictionaries and a ranking list, then subscribes to messenger events. Each death updates
 * kill and death records, re-sorts the ranking and checks whether the leader has reached
 * successKill. The battle UI must finish loading before the timer starts and before deaths are
 * handled, because those handlers write to uiBattleInfo. GameOver raises flags that Update turns
 * into the clearance screen after a delay, and that screen grants gold, experience and a drop
 * chosen by the owner's kill count.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;

public class MasterBattleComp : ModeCompBase
{
    /// <summary>
    /// Countdown that drives lblTime; it is stopped when focus is lost and restarted with the
    /// remaining seconds when focus returns.
    /// </summary>
    private TimeElapse elapse;

    /// <summary>
    /// Scoring record to actor; agentEntityDic is keyed by aiID here and looked up by DiffModeAIId,
    /// so the two ids must match for every agent.
    /// </summary>
    private Dictionary<PVPEntity, MasterActor> entityDic = new Dictionary<PVPEntity, MasterActor>();
    private Dictionary<int, PVPEntity> agentEntityDic = new Dictionary<int, PVPEntity>();
    /// <summary>
    /// Ranked by SortPVPEntity, most kills first; index 0 is the leader and later the MVP.
    /// </summary>
    private List<PVPEntity> entityList = new List<PVPEntity>();

    private UILabel lblTime;
    private UIPVPBattleInfo uiBattleInfo;
    private UIMeleeMatchInfo uiMatchInfo;
    private UIPVPReborn uiPVPReborn;
    private UICountDown uiCountDown;
    private MasterActor player;

    private LevelAttr curLevelAttr;
    private int gameTime = 900;
    private int leftTime;
    /// <summary>
    /// Timestamp of the last focus loss; 0 means focus has not been lost, so a focus gain then
    /// changes nothing.
    /// </summary>
    private long focusTime;
    /// <summary>
    /// Remaining match seconds saved when focus is lost, then reduced by the time spent away.
    /// </summary>
    private long curCountDownTime;
    private bool isUIReady;
    private bool isOwnWin = false;
    private int successKill = 25;
    private bool isGameOver;
    private bool CanShowClearance = false;
    private float delayShowClearance = 2;
    /// <summary>
    /// Kill count of the top-ranked entity, refreshed by every SortPVPEntity call and compared
    /// against successKill.
    /// </summary>
    private int firstKillCount = 0;
    private int ownerKillCount = 0;
    private bool IsFirstBlood = true;

    /// <summary>
    /// Owner invincibility countdown: passTime counts up each frame towards daddyTime while
    /// OwnRealive is set.
    /// </summary>
    private bool OwnRealive = false;
    private float daddyTime;
    private float passTime;
    private UIMeleeClearance clearance;

    public override void Initialize()
    {
        m_type = ModeComponentType.COMP_MASTER_BATTLE;
        curLevelAttr = LevelSys.Instance.GetCurLevelAttr();
        gameTime = 900;
        curCountDownTime = gameTime;
        elapse = new TimeElapse();

        // One fresh PVPEntity per actor; Dictionary.Add throws if two actors share an aiID.
        List<MasterActor> masters = MasterActorMgr.Instance.ActorProperly();
        for (int i = 0; i < masters.Count; i++)
        {
            PVPEntity entity = new PVPEntity();
            entityDic.Add(entity, masters[i]);
            agentEntityDic.Add(masters[i].aiID, entity);
            entityList.Add(entity);
        }

        Messenger.AddListener<Agent, AgentActionDeath>("MSG_ENEMY_DEATH", onMSG_ENEMY_DEATH);
        Messenger.AddListener<Agent, AgentActionDeath>("MSG_PLAYER_DEATH", onMSG_PLAYER_DEATH);
        Messenger.AddListener("MSG_BATTLEUI_INITED", onMSG_BATTLEUI_INITED);
        Messenger.AddListener<bool, long>("MSG_FOUCS_TIME", OnFocusGame);
        Messenger.AddListener<LevelType>("MSG_BATTLE_SET_EXT", OnBattleSetExit);
        Messenger.AddListener<Agent>("MSG_PLAYER_REALIVE", OnPlayerRealive);
    }

    public override void Uninitialize()
    {
        elapse.End();
        Messenger.RemoveListener<Agent, AgentActionDeath>("MSG_ENEMY_DEATH", onMSG_ENEMY_DEATH);
        Messenger.RemoveListener<Agent, AgentActionDeath>("MSG_PLAYER_DEATH", onMSG_PLAYER_DEATH);
        Messenger.RemoveListener("MSG_BATTLEUI_INITED", onMSG_BATTLEUI_INITED);
        Messenger.RemoveListener<bool, long>("MSG_FOUCS_TIME", OnFocusGame);
        Messenger.RemoveListener<LevelType>("MSG_BATTLE_SET_EXT", OnBattleSetExit);
        Messenger.RemoveListener<Agent>("MSG_PLAYER_REALIVE", OnPlayerRealive);
    }

    /// <summary>
    /// Records a death of a non-owner agent. Both victim and attacker must be registered in
    /// agentEntityDic or the lookup throws.
    /// </summary>
    private void onMSG_ENEMY_DEATH(Agent enemy, AgentActionDeath deathInfo)
    {
        if (isGameOver) return;
        if (IsFirstBlood)
        {
            IsFirstBlood = false;
            SoundMgr.Instance.PlayClip("firstBlood");
        }

        PVPEntity death = agentEntityDic[enemy.DiffModeAIId];
        death.AddDead(deathInfo.Attacker, enemy, deathInfo.BodyPart);
        PVPEntity kill = agentEntityDic[deathInfo.Attacker.DiffModeAIId];
        kill.AddOneCombo(5);
        kill.AddKill(deathInfo.Attacker, enemy, deathInfo.BodyPart);
        MasterActor deathActor = entityDic[death];
        MasterActor killActor = entityDic[kill];

        // Only the owner's kills raise ownerKillCount, the police counter and mission progress;
        // other kills only post a feed line.
        if (deathInfo.Attacker.IsOwner)
        {
            ownerKillCount++;
            uiBattleInfo.SetPoliceKill(ownerKillCount);
            uiBattleInfo.ShowDeathInfo(killActor.name, TeamType.Good, deathActor.name, TeamType.Bad, kill.comboCount);
            uiBattleInfo.PlayKill(kill);
            TaskMgr.Instance.AddMissionTypeDate(12, 1);
        }
        else
            uiBattleInfo.ShowDeathInfo(killActor.name, TeamType.Bad, deathActor.name, TeamType.Bad, kill.comboCount);
        // Sorting comes before SetBanditKill and CheckGameOver so firstKillCount already includes
        // this kill.
        SortPVPEntity();
        uiBattleInfo.SetBanditKill(firstKillCount);
        CheckGameOver(deathInfo.Attacker);
    }

    /// <summary>
    /// Records the owner's death the same way and opens the reborn panel. AddDead must run before
    /// that panel loads, because OnLoadReborn reads the last entry of deadList to find the killer.
    /// </summary>
    private void onMSG_PLAYER_DEATH(Agent player, AgentActionDeath deathInfo)
    {
        if (isGameOver) return;
        if (IsFirstBlood)
        {
            IsFirstBlood = false;
            SoundMgr.Instance.PlayClip("firstBlood");
        }

        PVPEntity death = agentEntityDic[player.DiffModeAIId];
        death.AddDead(deathInfo.Attacker, player, deathInfo.BodyPart);
        PVPEntity kill = agentEntityDic[deathInfo.Attacker.DiffModeAIId];
        kill.AddOneCombo(5);
        kill.AddKill(deathInfo.Attacker, player, deathInfo.BodyPart);
        MasterActor deathActor = entityDic[death];
        MasterActor killActor = entityDic[kill];

        uiBattleInfo.ShowDeathInfo(killActor.name, TeamType.Bad, deathActor.name, TeamType.Bad, kill.comboCount);
        SortPVPEntity();
        UIManager.Instance.LoadUI("UI/Prefab/PVPReborn", OnLoadReborn);
        uiBattleInfo.SetBanditKill(firstKillCount);
        CheckGameOver(deathInfo.Attacker);
    }

    /// <summary>
    /// The clearance delay is handled before the isGameOver return so it keeps counting down after
    /// the match ends; everything below stops at game over.
    /// </summary>
    public override void Update()
    {
        base.Update();

        if (CanShowClearance)
        {
            delayShowClearance -= UnityEngine.Time.deltaTime;
            if (delayShowClearance <= 0)
            {
                LoadPVPClearanceUI();
                CanShowClearance = false;
            }
        }

        if (isGameOver) return;
        // A combo expires once its comboTime is earlier than the current game time.
        foreach (KeyValuePair<int, PVPEntity> entity in agentEntityDic)
        {
            if (entity.Value.isCombo)
            {
                if (entity.Value.comboTime < UnityEngine.Time.time)
                {
                    entity.Value.ResetCombo();
                }
            }
        }

        // With daddyTime 3, the bar advances with passTime from 0 to 3 and the panel closes on the
        // frame passTime reaches 3.
        if (OwnRealive)
        {
            passTime += UnityEngine.Time.deltaTime;
            if (passTime < daddyTime)
            {
                if (uiCountDown != null && uiCountDown.GetActiveState())
                    uiCountDown.SetTime(passTime, daddyTime);
            }
            else
            {
                OwnRealive = false;
                uiCountDown.Close();
                uiCountDown = null;
            }
        }
    }


    /// <summary>
    /// passTime is reset here, but OwnRealive is set only in the load callback, so Update does not
    /// touch uiCountDown before it exists.
    /// </summary>
    private void OnPlayerRealive(Agent agent)
    {
        if (agent.IsOwner)
        {
            UIManager.Instance.LoadUI("UI/Prefab/TimeLine", OnLoadUICountDown);
            passTime = 0;
            daddyTime = agent.BlackBoard.baseInvincibleAdden;
        }
    }

    private void OnLoadUICountDown(UIBase obj)
    {
        uiCountDown = obj as UICountDown;
        uiCountDown.SetDes("无敌时间");
        OwnRealive = true;
    }

    /// <summary>
    /// Ignored until the battle UI is ready. Example: 600 seconds left, focus lost at timestamp
    /// 1000 and regained at 1120, so 120 is subtracted and the timer restarts at 480; a gap of 600
    /// or more ends the match at once.
    /// </summary>
    private void OnFocusGame(bool isFocus, long timestap)
    {
        if (isUIReady)
        {
            if (isFocus)
            {
                //长时间暂停
                if (focusTime != 0 && timestap - focusTime >= curCountDownTime)
                {
                    if (lblTime != null)
                        lblTime.text = ConstStringTable.GetTimeIntern(0) + ":" + ConstStringTable.GetTimeIntern(0);
                    TimeOver();
                    return;
                }
                //时间差不大，使用的是扣除裸射的时间计算
                else if (focusTime != 0)
                {
                    curCountDownTime -= timestap - focusTime;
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

     /// <summary>
     /// Does nothing if elapse is null; the timer calls TimeOver when it reaches zero.
     /// </summary>
     void StartTimer(int lTime)
    {
        if (elapse != null)
        {
            leftTime = lTime;
            elapse.Begin(leftTime, lblTime, TimeOver, true, true);
        }
    }

    /// <summary>
    /// The guard keeps a match already ended by kills from being ended or reported a second time.
    /// </summary>
    private void TimeOver()
    {
        if (isGameOver) return;
        GameOver();
        DataStatistics.StatisticsLuanDou(LevelType.Level_Weapon_Master, ClearanceType.TimeOunt, ownerKillCount);
    }

    /// <summary>
    /// The match ends when the leader reaches successKill. It is reported as a player victory only
    /// if the owner also reached it, for example with 25 kills against a target of 25; otherwise
    /// other listeners receive the kill.
    /// </summary>
    void CheckGameOver(Agent agent)
    {
        if (firstKillCount >= successKill)
        {
            GameOver();
            if (ownerKillCount >= successKill)
                DataStatistics.StatisticsLuanDou(LevelType.Level_Weapon_Master, ClearanceType.PlayerVictory, ownerKillCount);
            else
                DataStatistics.StatisticsLuanDou(LevelType.Level_Weapon_Master, ClearanceType.EnemyVictory, ownerKillCount);
        }
        else
            Messenger.Broadcast("MSG_MASTER_BATTLE_KILL", agent);
    }

    /// <summary>
    /// A tie counts as a win: if time runs out with the owner and the leader both on 10 kills,
    /// isOwnWin is true. The broadcast also stops respawns in MasterEnemyMgrComp.
    /// </summary>
    private void GameOver()
    {
        isOwnWin = ownerKillCount >= firstKillCount ? true : false;
        if (!isGameOver)
            isGameOver = true;
        if (!CanShowClearance)
            CanShowClearance = true;

        uiBattleInfo.sprMissionSuccess.SetActive(isOwnWin);
        uiBattleInfo.srpMissionDefeat.SetActive(!isOwnWin);
        Messenger.Broadcast("MSG_BATTLE_VICTORY", LevelSys.Instance.GetLevelType(), LevelSys.Instance.GetCurLevelID());
    }

    /// <summary>
    /// Orders by kills, highest first, then by deaths, lowest first. Example: A with 5 kills and 2
    /// deaths ranks below B with 5 kills and 1 death. The list must not be empty.
    /// </summary>
    void SortPVPEntity()
    {
        entityList.Sort(delegate(PVPEntity x, PVPEntity y)
            {
                if (-x.killList.Count.CompareTo(y.killList.Count) != 0)
                    return -x.killList.Count.CompareTo(y.killList.Count);
                else
                return x.deadList.Count.CompareTo(y.deadList.Count);
            });
        firstKillCount = entityList[0].killList.Count;
    }

    /// <summary>
    /// The battle panel loads asynchronously; the timer starts only in its callback.
    /// </summary>
    private void onMSG_BATTLEUI_INITED()
    {
        BattleMgr.Ins.ShowPVPPanel();
        UIManager.Instance.LoadUI("UI/Prefab/PVPBattle", OnLoadPVPBatlleUI);
    }

    /// <summary>
    /// Counts how many of the killer's kills were the owner. The killer's level is levelFactor
    /// times the player's level, truncated: 0.8 × 10 gives Lv.8.
    /// </summary>
    private void OnLoadReborn(UIBase obj)
    {
        uiPVPReborn = obj as UIPVPReborn;
        Agent player = LevelSys.Instance.GetHero();
        PVPEntity death = agentEntityDic[player.DiffModeAIId];
        Agent killAgent = death.deadList[death.deadList.Count - 1].attack;
        PVPEntity kill = agentEntityDic[killAgent.DiffModeAIId];
        int num1 = kill.killList.Count;
        int num2 = 0;
        for (int i = 0; i < num1; i++)
        {
            if (kill.killList[i].dead == player)
                num2++;
        }

        MasterActor killActor = entityDic[kill];
        uiPVPReborn.lblKillNumber.text = ConstStringTable.GetNumIntern(num2);
        uiPVPReborn.lblLevel.text = "Lv." + (int)(killActor.levelFactor * ExpLevelMgr.Instance.GetLevel());
        uiPVPReborn.lblName.text = killActor.name;
        uiPVPReborn.lblGunName.text = killAgent.BlackBoard.GunData.WeaponConfig.weaponName;
        UIHelper.SetTexture(uiPVPReborn.txtGun, killAgent.BlackBoard.GunData.WeaponConfig.weaponPic);

        uiPVPReborn.OnFinish = ClosePVPReborn;
        uiPVPReborn.StartCountDown(5);
    }

    private void ClosePVPReborn()
    {
        if (uiPVPReborn != null)
        {
            uiPVPReborn.Close();
            uiPVPReborn = null;
        }
    }

    /// <summary>
    /// Shows the melee background, makes it open the match table on click, sets the score counters
    /// and starts the clock, then enables focus handling.
    /// </summary>
    private void OnLoadPVPBatlleUI(UIBase obj)
    {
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

    private void LoadMatchInfoUI(UnityEngine.GameObject go)
    {
        UIManager.Instance.LoadUI("UI/Prefab/MeleeMatchInfo", OnLoadMeleeMatchInfo);
    }

    /// <summary>
    /// Rows follow the current ranking, so matchInfoItems needs at least as many items as entities;
    /// aiID 0 marks the owner's row.
    /// </summary>
    private void OnLoadMeleeMatchInfo(UIBase obj)
    {
        uiMatchInfo = obj as UIMeleeMatchInfo;
        uiMatchInfo.lblTargetNum.text = ConstStringTable.GetNumIntern(successKill);
        int count = entityList.Count;
        for (int i = 0; i < count; i++)
        {
            MasterActor actor = entityDic[entityList[i]];
            bool isOwner = actor.aiID == 0;
            uiMatchInfo.matchInfoItems[i].UpdateItem(isOwner, actor.name, entityList[i].killList.Count, entityList[i].deadList.Count);
        }
        UIEventListener.Get(uiMatchInfo.btnClose).onClick += ClosePVPMatchInfo;
    }

    /// <summary>
    /// Unsubscribes the handler, since each opening of the table subscribes it again.
    /// </summary>
    private void ClosePVPMatchInfo(UnityEngine.GameObject go)
    {
        UIEventListener.Get(uiMatchInfo.btnClose).onClick -= ClosePVPMatchInfo;
        uiMatchInfo.Close();
        uiMatchInfo = null;
    }

    /// <summary>
    /// The same bonus is added to both gold and experience and written back into curLevelAttr
    /// before the rewards are granted. The top-ranked entity becomes MVP.
    /// </summary>
    private void LoadPVPClearanceUI()
    {

        curLevelAttr.rewardGold = (int)(curLevelAttr.rewardGold + LevelSys.Instance.GetBonus(isOwnWin, ownerKillCount));
        curLevelAttr.rewardExp = (int)(curLevelAttr.rewardExp + LevelSys.Instance.GetBonus(isOwnWin, ownerKillCount));
        GoodsFactory.AddGoods(GoodsFactory.Goods(GoodsFactory.Types.TFire_Gold, id:2222, num:curLevelAttr.rewardGold));
        ExpLevelMgr.Instance.AddExp(curLevelAttr.rewardExp);
        entityList[0].MVP = true;
        UIManager.Instance.LoadUI("UI/Prefab/MeleeClearance", OnLoadMasterClearanceUI);
    }

    /// <summary>
    /// Ranks are shown from 1. A levelFactor of zero or less falls back to 0.8, and the kill column
    /// reads kills/deaths.
    /// </summary>
    void OnLoadMasterClearanceUI(UIBase obj)
    {
        CloseBattleUI();
        AISystem.Instance.PauseAllAI();
        clearance = obj as UIMeleeClearance;
        int num = entityList.Count;
        for (int i = 0; i < num; i++)
        {
            MasterActor masterActor = entityDic[entityList[i]];
            string level = "Lv." + (int)((( masterActor.levelFactor > 0)? masterActor.levelFactor : 0.8f) * ExpLevelMgr.Instance.GetLevel());
            string killNum = entityList[i].killList.Count + "/" + entityList[i].deadList.Count;
            bool own = masterActor.aiID == 0;
            clearance.clearTeamItems[i].UpdateItem(masterActor.name, level, killNum, (i+1).ToString());
            clearance.clearTeamItems[i].SetOwn(own);
            clearance.clearTeamItems[i].SetMVP(entityList[i].MVP);
        }

        clearance.SetReward(curLevelAttr.rewardExp, curLevelAttr.rewardGold);
        SetMasterDrop();
        clearance.CheckIsCloseDropGo();
        // Plain assignment, so the button has only this handler.
        UIEventListener.Get(clearance.btnReturn).onClick = ReturnMain;
    }

    /// <summary>
    /// Walks the rules in list order and keeps the drop of the last rule whose killNum the owner
    /// reached, stopping at the first rule not reached. With rules at 5, 10 and 20 kills and 12
    /// owner kills, the 10-kill drop is chosen. A dropID of 0 grants nothing.
    /// </summary>
    void SetMasterDrop()
    {
        int dropID = 0;
        List<MasterRule> rules = DataCenter.Instance.MasterRuleDB.GetAllList();
        for (int i = 0; i < rules.Count; i++)
        {
            if (ownerKillCount >= rules[i].killNum)
                dropID = rules[i].drop;
            else
                break;
        }

        if(dropID != 0)
        {
            GoodsFactory.GoodsStandard drop = DropMgr.GetDropGoods(DataCenter.Instance.DropConfigDB[dropID]);
            clearance.SetDrop(drop);
            GoodsFactory.AddGoods(drop);
        }
    }

    private void ReturnMain(UnityEngine.GameObject go)
    {
        if (clearance != null)
        {
            clearance.gameObject.SetActive(false);
            clearance.Close();
            clearance = null;
        }
        HallSys.Instance.GotoScene(0);
    }

    void CloseBattleUI()
    {
        if (uiMatchInfo != null)
            ClosePVPMatchInfo(null);
        if (uiBattleInfo != null)
        {
            uiBattleInfo.Close();
            uiBattleInfo = null;
        }
        if (uiPVPReborn != null)
            ClosePVPReborn();
        if (uiCountDown != null)
            uiCountDown.Close();
        BattleMgr.Ins.Close();
    }

    /// <summary>
    /// Closes the battle UI only when the exit is for this level's type, but returns to scene 0 in
    /// every case.
    /// </summary>
    void OnBattleSetExit(LevelType type)
    {
        if (curLevelAttr.levelType == (int)type)
            CloseBattleUI();

        if (clearance != null)
        {
            clearance.Close();
            clearance = null;
        }
        HallSys.Instance.GotoScene(0);
    }

    /// <summary>
    /// Returns the live dictionary, so changes made by callers affect this component.
    /// </summary>
    public Dictionary<int, PVPEntity> GetMasterBattleDic()
    {
        return agentEntityDic;
    }
}
