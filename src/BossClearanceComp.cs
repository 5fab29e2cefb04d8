/*
 * Handles the end of a boss-challenge level: the countdown, revives, the victory and failure
 * screens, and the stored difficulty and attempt count. Initialize reads the level time and the
 * revive rules and subscribes to battle messages; the countdown starts once the battle UI reports
 * it is ready. Every ending slows time to 0.2 and shows a success or fail banner for two seconds.
 * Time is then restored, and the player either gets a paid revive offer or MSG_LEVEL_CLEARANCE is
 * broadcast and the clearance panel opens. This class's own listener on that message lowers the
 * difficulty on failure or spends one attempt on success.
 */
using System.Collections.Generic;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using static GoodsFactory;
using rallario;

public class BossClearanceComp : ModeCompBase
{
    private const int reliveItemID = 999; // 复活币

    private object timer;

    public TimeElapse elapse;
    private int leftTime;
    /// <summary>
    /// Seconds left when StopTimer last ran; OnMsgboxCallback resumes the countdown from this value
    /// after a revive.
    /// </summary>
    private int remindLeftTime;

    private UIClearance clearUI = null;
    private ClearanceFailPanel clearFailUI = null;
    /// <summary>
    /// Number of revives used so far. It is compared with maxReliveTime, and reliveTime minus one
    /// indexes reliveNum to get the revive price.
    /// </summary>
    private int reliveTime = 0;
    private List<int> reliveNum = new List<int>();
    private int maxReliveTime;

    private int waveTime = 900;
    private StorageChallengeDataModel challengeDataModel;
    private StorageChallengeData bossData;

    public BossClearanceComp()
    {

    }

    public override void Initialize()
    {
        waveTime = LevelSys.Instance.GetCurLevelAttr().lifeTimeInS;
        m_type = ModeComponentType.COMP_CLEARANCE;
        challengeDataModel = LocalStorageMgr.Instance.GetLocalData<StorageChallengeDataModel>(Types.TFire_ChallengeData);
        bossData = challengeDataModel.GetLocalData(LevelSys.Instance.GetCurLevelAttr().id);
        Messenger.AddListener("MSG_BATTLEUI_INITED", onMSG_BATTLEUI_INITED);
        Messenger.AddListener<Agent, AgentActionDeath>("MSG_PLAYER_DEATH", onMSG_PLAYER_DEATH);
        Messenger.AddListener("MSG_CUTSCENE_OVER", onMSG_CUTSCENE_OVER);
        Messenger.AddListener<LevelType, int>("MSG_BATTLE_VICTORY", onMSG_BATTLE_VICTORY);
        Messenger.AddListener<LevelType>("MSG_BATTLE_SET_EXT", SettingExitGame);
        Messenger.AddListener<bool>("MSG_LEVEL_CLEARANCE", SettingSuccess);

        elapse = new TimeElapse();
        // Row 1 of the common config holds the revive rules: param1 is the maximum number of
        // revives and param2 is the price list. Without this row maxReliveTime stays 0, so the
        // first death ends the level.
        CommonConfig commonConfig = DataCenter.Instance.CommonConfigDB[1];
        if (commonConfig != null)
        {
            maxReliveTime = int.Parse(commonConfig.param1);
            reliveNum = Utility.Str2IntList(commonConfig.param2);
        }
    }

    public override void Uninitialize()
    {
        if(clearUI != null)
        {
            clearUI.Close();
            clearUI = null;
        }       

        if(clearFailUI != null)
        {
            clearFailUI.Close();
            clearFailUI = null;
        }
        Messenger.RemoveListener("MSG_BATTLEUI_INITED", onMSG_BATTLEUI_INITED);
        Messenger.RemoveListener<Agent, AgentActionDeath>("MSG_PLAYER_DEATH", onMSG_PLAYER_DEATH);
        Messenger.RemoveListener("MSG_CUTSCENE_OVER", onMSG_CUTSCENE_OVER);
        Messenger.RemoveListener<LevelType,int>("MSG_BATTLE_VICTORY", onMSG_BATTLE_VICTORY);
        Messenger.RemoveListener<LevelType>("MSG_BATTLE_SET_EXT", SettingExitGame);
        Messenger.RemoveListener<bool>("MSG_LEVEL_CLEARANCE", SettingSuccess);

        if (elapse != null)
        {
            elapse.End();
            elapse = null;
        }
    }

    private void SettingExitGame(LevelType type)
    {
        // Leaving a boss level early costs one difficulty step, never going below 1, and the
        // result is saved.
        if(type == LevelType.Level_Boss_type)
        {
            if(bossData.Difficulty > 1)
            {
                bossData.Difficulty -= 1;
            }
            bossData.Save();
        }
    }

    private void SettingSuccess(bool isSuss)
    {
        // A failed clearance lowers the difficulty the same way an exit does; a success spends one
        // of the stored attempts instead.
        if (!isSuss)
        {
            if (bossData.Difficulty > 1)
            {
                bossData.Difficulty -= 1;
            }
            bossData.Save();
        }
        else
        {
            bossData.Times -= 1;
            bossData.Save();
        }
    }

    public void StartTimer(int lTime)
    {
        if(elapse != null)
        {
            leftTime = lTime;
            // Counts down from lTime on the battle's countdown label and calls OnTimeOver when the
            // time runs out.
            elapse.Begin(leftTime, BattleMgr.Ins.GetCountTimeLabel(), OnTimeOver, true, true);
        }
    }

    public void StopTimer()
    {
        if (elapse != null)
        {
            // The remaining time is read before End so that a revive can resume from it.
            remindLeftTime = elapse.GetLeftTime();
            elapse.End();
        }
    }

    public void OnTimeOver()
    {
        // 阻止胜利
        StopTimer();
        // Slows the game while the banner shows; the banner coroutine sets the time scale back to
        // 1.
        UnityEngine.Time.timeScale = 0.2f;
        bossData.Save();     
        Client.StartMonoCoroutine(PlayFailAnim(false));
        DataStatistics.StatisticsBossChallenge(ChapterState.Timeout, LevelSys.Instance.GetCurLevelID());
    }

    private bool CheckOver()
    {
        bool bOver = false;
        LevelSys levelSys = LevelSys.Instance;
        //the enemy batch all already appear and there is no alive enemy
        if (levelSys.IsAllEnemyDied() && levelSys.IsAllBatchOver())
        {
            // 阻止episode timeover消息
            StopTimer();
            bOver = true;
            return true;
        }
        return bOver;
    }

    public void onMSG_BATTLEUI_INITED()
    {
        StartTimer(waveTime);
    }

    public void onMSG_CUTSCENE_OVER()
    {
        // 阻止胜利
        StopTimer();
        UnityEngine.Time.timeScale = 0.2f;
        Client.StartMonoCoroutine(PlayFailAnim(true));
    }

    private void onMSG_BATTLE_VICTORY(LevelType type, int curLevelID)
    {
        DataStatistics.StatisticsBossChallenge(ChapterState.Success, LevelSys.Instance.GetCurLevelID());
        StopTimer();

        Agent agent = LevelSys.Instance.GetHero();
        agent.BlackBoard.bRealiving = true; //切换场景结束后对agent做的操作需要直接取消，否则会导致攻击状态被激活（新场景兵被杀时出现瞬移到新场景的角色的位置）
        // Turns off the hero's auto-fire component, if there is one, before the victory banner
        // plays.
        ComponentAutoFireOwner comp = agent.GetComponent<ComponentAutoFireOwner>();
        if (comp != null)
        {
            comp.enabled = false;
        }

        BattleMgr.Ins.WinAndDefeatIconShowProccess();
        UnityEngine.Time.timeScale = 0.2f;
        Client.StartMonoCoroutine(PlayFailAnim(true));
    }

    public void onMSG_PLAYER_DEATH(Agent player, AgentActionDeath damage)
    {
        // While revives remain, the fail banner leads to the revive offer. For example, with
        // maxReliveTime 2 the first two deaths offer a revive and the third ends the level as a
        // failure.
        if (maxReliveTime > reliveTime)
        {
            reliveTime++;
            UnityEngine.Time.timeScale = 0.2f;
            Client.StartMonoCoroutine(PlayFailAnim());
            DataStatistics.StatisticsBossChallenge(ChapterState.Failure, LevelSys.Instance.GetCurLevelID());
        }
        else
        {
            StopTimer();
            UnityEngine.Time.timeScale = 0.2f;
            Client.StartMonoCoroutine( PlayFailAnim(false));
            DataStatistics.StatisticsBossChallenge(ChapterState.HeroDeath, LevelSys.Instance.GetCurLevelID());
        }
    }

    /// <summary>
    /// Fail banner used for a death that can still be revived: after two seconds it restores time
    /// and opens the revive panel instead of broadcasting a result.
    /// </summary>
    IEnumerator PlayFailAnim()
    {
        BattleMgr.Ins.uiBattle.success.gameObject.SetActive(false);
        BattleMgr.Ins.uiBattle.fail.gameObject.SetActive(true);
        SoundMgr.Instance.PlayClip("MissonFail");
        yield return new WaitForRealSeconds(2);

        UnityEngine.Time.timeScale = 1;
        ShowClearanceFailUI();
        Client.StopMonoCoroutine(PlayFailAnim());
    }
    /// <summary>
    /// Shows the success banner when isBool is true and the fail banner otherwise. After two
    /// seconds it restores time, broadcasts the result on MSG_LEVEL_CLEARANCE, opens the clearance
    /// panel and reports the finished challenge to TaskMgr.
    /// </summary>
    IEnumerator PlayFailAnim(bool isBool)
    {
        if (isBool)
        {
            BattleMgr.Ins.uiBattle.fail.gameObject.SetActive(false);
            BattleMgr.Ins.uiBattle.success.gameObject.SetActive(true);
            SoundMgr.Instance.PlayClip("MissonSuccess");
        }
        else
        {
            BattleMgr.Ins.uiBattle.success.gameObject.SetActive(false);
            BattleMgr.Ins.uiBattle.fail.gameObject.SetActive(true);
            SoundMgr.Instance.PlayClip("MissonFail");
        }
        yield return new WaitForRealSeconds(2);

        UnityEngine.Time.timeScale = 1;
        Messenger.Broadcast<bool>("MSG_LEVEL_CLEARANCE", isBool);
        ShowClearanceUI(isBool);
        // 挑战完成
        TaskMgr.Instance.On_Challenge_Finish();
    }

    public void OnMsgboxCallback(int btnIdx, object customData)
    {
        // Button 1 accepts the revive: the hero comes back and the countdown resumes from the time
        // saved when the fail panel opened. Any other button ends the level as a failure.
        if (btnIdx == 1)
        {
            LevelSys.Instance.Realive();
            StartTimer(remindLeftTime);
        }
        else
        {
            Messenger.Broadcast<bool>("MSG_LEVEL_CLEARANCE", false);
            ShowClearanceUI(false);
        }

    }

    public void ShowClearanceUI(bool bSucc)
    {
        AISystem.Instance.PauseAllAI();
        // If the panel is already loaded it is reused and the method returns here, so the title
        // and button changes below run only when a new load is requested.
        if (clearUI != null)
        {
            clearUI.levelType = LevelType.Level_Boss_type;
			clearUI.Show(bSucc);
            clearUI.ShowNextBtn();
            return;
        }
        else
        {
            BattleMgr.Ins.Show(false);
            System.Action<UIBase> action = delegate (UIBase ui)
            {
                this.clearUI = ui as UIClearance;
                clearUI.levelType = LevelType.Level_Boss_type;
                clearUI.Show(bSucc);
                clearUI.ShowNextBtn();
            };
            UIManager.Instance.LoadUI("UI/Prefab/LevelClearance", action);
        }
        // The fail title is set to the name of the enemy configured for the chosen boss type; on
        // success the success title is set as well.
        BossChallengeConfig curBoss = GetCurBoss(UIBossChallengeMgr.Instance.curBossId);
        if (curBoss != null)
        {
            EnemyAttr enemy = DataCenter.Instance.EnemyAttrDB[curBoss.enemyId];
            clearUI.ChangeFailTitle(enemy.name);

        }
        if (bSucc)
        {
            clearUI.ChangeSuccTitle("挑战成功");
        }
        clearUI.task.SetActive(false);
        clearUI.HideAgainBtn();
    }

    public void ShowClearanceFailUI()
    {
        // Stops the countdown so remindLeftTime holds the time to resume from, then hides the
        // battle UI and shows the revive price. The price is reliveNum[reliveTime - 1]: after the
        // first death reliveTime is 1, so the first entry applies. With a list of 5 and 10, the
        // second revive costs 10.
        StopTimer();

        // 隐藏战斗UI
        BattleMgr.Ins.Show(false);

        // 显示结算界面
        int reliveMoneyNum = reliveNum[reliveTime - 1];
        if (clearFailUI != null)
        {
            clearFailUI.Show(reliveMoneyNum, OnMsgboxCallback);
        }
        else
        {
            System.Action<UIBase> action = delegate (UIBase ui)
            {
                this.clearFailUI = ui as ClearanceFailPanel;
                clearFailUI.Show(reliveMoneyNum, OnMsgboxCallback);
            };
            UIManager.Instance.LoadUI("UI/Prefab/ClearanceFail", action);
        }
    }

    /// <summary>
    /// Returns the first config row whose bossType matches, or null if none does.
    /// </summary>
    private BossChallengeConfig GetCurBoss(int bossType)
    {
        List<BossChallengeConfig> list = DataCenter.Instance.BossChallengeConfigDB.GetAllList();
        for (int i = 0; i < list.Count; i++)
        {
            if (bossType == list[i].bossType)
            {
                return list[i];
            }
        }
        return null;
    }
}
