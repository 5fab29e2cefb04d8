/*
 * Defines level goals driven by configuration data. A LevelTargetItem pairs a LevelTargetCondition
 * with a LevelTargetBehavior, each built from a type name parsed into an enum plus a list of
 * string parameters; VictoryCondition uses the same condition pattern to decide a win. A condition
 * becomes matched either through message listeners added in Init, which Uninit removes by the same
 * type, or through polling in CheckConditionMatched, and it stays matched once set.
 * BehaviorExecute then runs the behavior once against a LevelTargetComp, which shows or hides
 * tips, dialogue and finish text, often after a coroutine delay.
 */
using System.Collections;
using System.Collections.Generic;
using rallario;
using CodeStage.AntiCheat.ObscuredTypes;

public class LevelTargetBehavior
{
    private TargetBehaviorType id;
    /// <summary>
    /// Keeps the behavior from running twice; LevelTargetItem sets it just before calling Execute.
    /// </summary>
    private bool isExecuted = false;
    private List<string> param;
    private float delay = 0;
    private System.Action action;

    public LevelTargetBehavior(string behaviorid, List<string> behavList)
    {
        // Enum.Parse throws if the name is not a TargetBehaviorType member; param keeps the raw
        // strings, which Execute reads according to the type.
        id = (TargetBehaviorType)System.Enum.Parse(typeof(TargetBehaviorType), behaviorid);
        param = behavList;
    }

    public bool IsExecuted
    {
        get
        {
            return isExecuted;
        } 
        set
        {
            isExecuted = value;
        }
    }

    /// <summary>
    /// 行为控制
    /// </summary>
    public void Execute(LevelTargetComp targetComponent)
    {
        // Each behavior type reads its own parameters. The show-tip types use param[0] as the tip
        // text and param[1] as the delay in seconds, and the delayed hide types use param[0] as
        // the delay. A delay that fails to parse becomes 0, because TryParse writes 0 on failure.
        switch(id)
        {
            case TargetBehaviorType.ShowFrameTip:
                action = () =>
                {
                    targetComponent.ShowTargetTip(param[0], true);
                };
                float.TryParse(param[1], out delay);
                Client.StartMonoCoroutine(DelayToCall(delay, action));
                break;
            case TargetBehaviorType.DelayHideFrame:
                float.TryParse(param[0], out delay);
                Client.StartMonoCoroutine(DelayToCall(delay, targetComponent.HideTargetTipFrame));
                break;
            case TargetBehaviorType.DelayHideFrameTip:
                float.TryParse(param[0], out delay);
                Client.StartMonoCoroutine(DelayToCall(delay, targetComponent.HideTargetTip));
                break;
            case TargetBehaviorType.ShowNoFrameTip:
                action = () =>
                {
                    targetComponent.ShowTargetTip(param[0], false);
                };
                float.TryParse(param[1], out delay);
                Client.StartMonoCoroutine(DelayToCall(delay, action));
                break;
            case TargetBehaviorType.DelayHideNoFrameTip:
                float.TryParse(param[0], out delay);
                Client.StartMonoCoroutine(DelayToCall(delay, targetComponent.HideTargetTip));
                break;
            case TargetBehaviorType.ShowDialogue:
                // The dialogue duration is read with float.Parse, which, unlike the delays above,
                // throws if the text is not a number.
                targetComponent.ShowTargetDialogue(param[0], float.Parse(param[1]));
                break;
            case TargetBehaviorType.ShowTargetFinish:
                targetComponent.ShowTargetFinish(param[0]);
                break;
            case TargetBehaviorType.DelayHideTargetFinish:
                // One value is used twice: with param[0] set to 1.5, the call waits 1.5 seconds
                // and then passes 1.5 to FadeTargetFinish.
                float.TryParse(param[0], out delay);
                action = () =>
                {
                    targetComponent.FadeTargetFinish(delay);
                };
                Client.StartMonoCoroutine(DelayToCall(delay, action));
                break;
        }
    }

    /// <summary>
    /// Waits delayTime seconds of scaled game time through WaitForSeconds, then invokes the action.
    /// </summary>
    private IEnumerator DelayToCall(float delayTime, System.Action call)
    {
        yield return new UnityEngine.WaitForSeconds(delayTime);
        call();
    }
}

public class LevelTargetCondition
{
    public LevelTargetConditionType id;
    public List<string> param;
    private bool isMatched = false;

    public LevelTargetCondition(string triggerid, List<string> triList)
    {
        // An empty trigger type leaves id at the enum default and param null.
        if (!string.IsNullOrEmpty(triggerid))
        {
            id = (LevelTargetConditionType)System.Enum.Parse(typeof(LevelTargetConditionType), triggerid);
            param = triList;
        }
    }

    public bool IsMatched
    {
        get
        {
            return isMatched;
        }
        set
        {
            isMatched = value;
        }
    }

    public void Init()
    {
        // Only the two event-driven types subscribe here; KillAllEnemy and TriggerFinish are
        // polled in CheckConditionMatched instead.
        switch (id)
        {
            case LevelTargetConditionType.KillApointEnemy:
                Messenger.AddListener<Agent, AgentActionDeath>("MSG_ENEMY_DEATH", onMSG_ENEMY_DEATH);
                break;
            case LevelTargetConditionType.KillWaveEnemy:
                Messenger.AddListener<int, int>("MSG_LEVEL_BATCH_OVER", onWaveOver);
                break;
        }
    }

    public void Uninit()
    {
        switch (id)
        {
            case LevelTargetConditionType.KillApointEnemy:
                Messenger.RemoveListener<Agent, AgentActionDeath>("MSG_ENEMY_DEATH", onMSG_ENEMY_DEATH);
                break;
            case LevelTargetConditionType.KillWaveEnemy:
                Messenger.RemoveListener<int, int>("MSG_LEVEL_BATCH_OVER", onWaveOver);
                break;
        }
    }

    /// <summary>
    /// Matches when the finished batch number, the second argument, equals param[0]; if param[0]
    /// does not parse, the comparison is against 0.
    /// </summary>
    private void onWaveOver(int arg1, int wave)
    {
        int tempWave = 0;
        int.TryParse(param[0], out tempWave);
        if (wave == tempWave)
        {
            isMatched = true;
        }
    }

    private void onMSG_BATTLE_TIMEOVER()
    {
        isMatched = true;
    }

    //击杀指定敌人
    private void onMSG_ENEMY_DEATH(Agent enemy, AgentActionDeath arg2)
    {
        EnemyAttr enemyAttr = enemy.BlackBoard.ModelData.EAttr;
        // Compares the dead enemy's attribute id with param[0]; int.Parse throws if param[0] is
        // not an integer.
        if (enemyAttr.id == int.Parse(param[0]))
        {
            IsMatched = true;
        }
    }
    
    /// <summary>
    /// 检测关卡是否达成
    /// </summary>
    public void CheckConditionMatched()
    {
        // Once matched, a condition is not checked again, so it stays matched until
        // SetBehaviorExecuted clears it.
        if(isMatched)
        {
            return;
        }
        switch (id)
        {
            case LevelTargetConditionType.KillAllEnemy:
                {
                    // Matches only when no enemy is alive and every batch is over.
                    bool isAllWaveOver = LevelSys.Instance.IsAllEnemyDied() && LevelSys.Instance.IsAllBatchOver();
                    if (isAllWaveOver)
                    {
                        isMatched = true;
                    }
                }
            break;
            case LevelTargetConditionType.TriggerFinish:
            {
                // param[0] is the id of a level switch; if no switch is found, the condition stays
                // unmatched.
                BaseSwitch levelSwitch = LevelSwitchMgr.Instance.GetLevelSwitchByID(int.Parse(param[0]));
                if (levelSwitch != null && levelSwitch.IsFinish())
                {
                    isMatched = true;
                }
            }
            break;
        }
    }
}

public class LevelTargetItem
{
    public LevelTargetCondition targetCondition;
    public LevelTargetBehavior targetBehavior;

    public LevelTargetItem(string triggerType, List<string> triggerParam, string beaviorType, List<string> behaviorParam)
    {
        targetCondition = new LevelTargetCondition(triggerType, triggerParam);
        targetBehavior = new LevelTargetBehavior(beaviorType, behaviorParam);
    }

    /// <summary>
    /// 初始化item数据，添加监听函数便以关卡判定
    /// </summary>
    public void InitItem()
    {
        targetCondition.Init();
    }

    /// <summary>
    /// 移除item中的监听函数
    /// </summary>
    public void UninitItem()
    {
        targetCondition.Uninit();
    }

    /// <summary>
    /// 检查关卡目标是否达成
    /// </summary>
    public void CheckConditionMatched()
    {
        targetCondition.CheckConditionMatched();
    }

    /// <summary>
    /// 如果达成则执行目标
    /// </summary>
    public void BehaviorExecute(LevelTargetComp targetComponent)
    {
        // Runs the behavior at most once per match: IsExecuted is set before Execute, so any later
        // call finds it already set.
        if(targetCondition.IsMatched && !targetBehavior.IsExecuted)
        {
            targetBehavior.IsExecuted = true;
            targetBehavior.Execute(targetComponent);
        }
    }

    /// <summary>
    /// Sets both flags to the same value: true marks the item as done so BehaviorExecute skips it,
    /// and false rearms it so the condition can match and the behavior can run again.
    /// </summary>
    public void SetBehaviorExecuted(bool enable)
    {
        targetCondition.IsMatched = enable;
        targetBehavior.IsExecuted = enable;
    }
}


public class VictoryCondition
{
    public VictoryConditionType id;
    public List<string> param;
    private bool isMatched = false;
    /// <summary>
    /// Running count of enemy deaths for KillEnemyNumber, reset to zero in Init.
    /// </summary>
    private int tempInt;

    public VictoryCondition(string triggerid, List<string> triList)
    {
        if (!string.IsNullOrEmpty(triggerid))
        {
            id = (VictoryConditionType)System.Enum.Parse(typeof(VictoryConditionType), triggerid);
            param = triList;
        }
    }

    public bool IsMatched
    {
        get
        {
            return isMatched;
        }
        set
        {
            isMatched = value;
        }
    }

    public void Init()
    {
        // TimeOver matches as soon as MSG_BATTLE_TIMEOVER arrives; KillEnemyNumber counts every
        // enemy death, whatever the enemy.
        switch (id)
        {
            case VictoryConditionType.KillApointEnemy:
                Messenger.AddListener<Agent, AgentActionDeath>("MSG_ENEMY_DEATH", onMSG_ENEMY_DEATH);
                break;
            case VictoryConditionType.TimeOver:
                Messenger.AddListener("MSG_BATTLE_TIMEOVER", onMSG_BATTLE_TIMEOVER);
                break;
            case VictoryConditionType.KillEnemyNumber:
                tempInt = 0;
                Messenger.AddListener<Agent, AgentActionDeath>("MSG_ENEMY_DEATH", CalculateEnemyDeath);
                break;
        }
    }

    public void Uninit()
    {
        switch (id)
        {
            case VictoryConditionType.KillApointEnemy:
                Messenger.RemoveListener<Agent, AgentActionDeath>("MSG_ENEMY_DEATH", onMSG_ENEMY_DEATH);
                break;
            case VictoryConditionType.TimeOver:
                Messenger.RemoveListener("MSG_BATTLE_TIMEOVER", onMSG_BATTLE_TIMEOVER);
                break;
            case VictoryConditionType.KillEnemyNumber:
                Messenger.RemoveListener<Agent, AgentActionDeath>("MSG_ENEMY_DEATH", CalculateEnemyDeath);
                break;
        }
    }
    
    private void CalculateEnemyDeath(Agent arg1, AgentActionDeath arg2)
    {
        // Every death counts. With param[0] set to 5 the fifth death sets isMatched, and if
        // param[0] does not parse the target is 0, so the first death already matches.
        tempInt ++;
        int num = 0;
        int.TryParse(param[0],out num);
        if(tempInt >= num)
        {
            isMatched = true;
        }
    }

    private void onMSG_BATTLE_TIMEOVER()
    {
        isMatched = true;
    }

    //击杀指定敌人
    private void onMSG_ENEMY_DEATH(Agent enemy, AgentActionDeath arg2)
    {
        EnemyAttr enemyAttr = enemy.BlackBoard.ModelData.EAttr;
        int num = 0;
        int.TryParse(param[0], out num);
        // Boss levels match on the enemy's modelId and other levels on its attribute id; both are
        // compared with param[0], which becomes 0 if it does not parse.
        if(LevelSys.Instance.GetLevelType() == LevelType.Level_Boss_type)
        {
            if(enemyAttr.modelId == num)
            {
                IsMatched = true;
            }
        }
        else
        {
            if (enemyAttr.id == num)
            {
                IsMatched = true;
            }
        }
    }

    /// <summary>
    /// 检测关卡是否达成
    /// </summary>
    public void CheckConditionMatched()
    {
        if (isMatched)
        {
            return;
        }
        switch (id)
        {
            case VictoryConditionType.KillAllEnemy: 
                {
                    bool isAllWaveOver = LevelSys.Instance.IsAllEnemyDied() && LevelSys.Instance.IsAllBatchOver();
                    if (isAllWaveOver)
                    {
                        isMatched = true;
                    }
                }
            break;
            case VictoryConditionType.TriggerFinish:
                {
                    BaseSwitch levelSwitch = LevelSwitchMgr.Instance.GetLevelSwitchByID(int.Parse(param[0]));
                    if (levelSwitch && levelSwitch.IsFinish())
                    {
                        IsMatched = true;
                    }
                }
            break;
        }
    }
}
