using UnityEngine;

/// <summary>
/// 关卡的一个三星任务（LevelAttr.missionN 和 missionNParm）：number 是当前进度，达到 finishNumber
/// 即完成。
/// </summary>
public class LevelMissionCondition
{
    public enum ConditionType
    {
        None = 0,
        KillEnemy = 1,      //主角杀怪 parm 个
        HeadShot = 2,       //主角爆头击杀 parm 个
        KeepHealth = 3,     //血量保持在 parm% 以上
        TimeLimit = 4,      //parm 秒内通关
    }

    public ConditionType conditionID;
    public int number;
    public int finishNumber;
    private int param;
    private float beginTime;

    public LevelMissionCondition(int id, int parm)
    {
        conditionID = (ConditionType)id;
        param = parm;
    }

    public void Init()
    {
        beginTime = Time.timeSinceLevelLoad;
        number = 0;
        finishNumber = param;
        if (conditionID == ConditionType.KeepHealth)
        {
            number = 100;
        }
        // 限时任务：进度是剩余秒数，不小于 0 即完成
        else if (conditionID == ConditionType.TimeLimit)
        {
            number = param;
            finishNumber = 0;
        }
        Messenger.AddListener<Agent, AgentActionDeath>("MSG_ENEMY_DEATH", OnEnemyDeath);
    }

    public void UnInit()
    {
        Messenger.RemoveListener<Agent, AgentActionDeath>("MSG_ENEMY_DEATH", OnEnemyDeath);
    }

    public void Update()
    {
        if (conditionID == ConditionType.KeepHealth)
        {
            Agent hero = LevelSys.Instance.GetHero();
            if (hero != null && hero.BlackBoard.BaseSetup.MaxHealth > 0)
            {
                // 记最低的血量
                number = Mathf.Min(number, (int)(hero.BlackBoard.Health * 100 / hero.BlackBoard.BaseSetup.MaxHealth));
            }
        }
        else if (conditionID == ConditionType.TimeLimit)
        {
            number = param - (int)(Time.timeSinceLevelLoad - beginTime);
        }
    }

    private void OnEnemyDeath(Agent enemy, AgentActionDeath info)
    {
        if (info == null || info.Attacker == null || !info.Attacker.IsOwner)
        {
            return;
        }
        if (conditionID == ConditionType.KillEnemy
            || (conditionID == ConditionType.HeadShot && info.BodyPart == BodyPart.Head))
        {
            number++;
        }
    }
}
