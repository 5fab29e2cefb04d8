using UnityEngine;

/// <summary>
/// 关卡的一个三星任务（LevelAttr.missionN 和 missionNParm）：number 是当前进度，达到 finishNumber
/// 即完成。胜利后进度不再变。
/// </summary>
public class LevelMissionCondition
{
    public enum ConditionType
    {
        None = 0,
        Clearance = 1,      //通关
        TimeLimit = 2,      //parm 秒内通关
        KeepHealth = 3,     //通关时血量不低于 parm%
    }

    public ConditionType conditionID;
    public int number;
    public int finishNumber;
    private int param;
    private float beginTime;
    private bool isOver;

    public LevelMissionCondition(int id, int parm)
    {
        conditionID = (ConditionType)id;
        param = parm;
    }

    public void Init()
    {
        beginTime = Time.timeSinceLevelLoad;
        isOver = false;
        number = 0;
        // By default parm is the target: KeepHealth with 50 needs 50 percent.
        finishNumber = param;
        if (conditionID == ConditionType.Clearance)
        {
            // Clearance ignores parm and needs a single completion.
            finishNumber = 1;
        }
        // 限时任务：进度是剩余秒数，不小于 0 即完成
        else if (conditionID == ConditionType.TimeLimit)
        {
            finishNumber = 0;
        }
        // Sampling right away makes number valid before the first frame. TimeLimit starts at parm.
        Update();
        // Pair every Init with UnInit so the victory listener is removed.
        Messenger.AddListener<LevelType, int>("MSG_BATTLE_VICTORY", OnBattleVictory);
    }

    public void UnInit()
    {
        Messenger.RemoveListener<LevelType, int>("MSG_BATTLE_VICTORY", OnBattleVictory);
    }

    public void Update()
    {
        if (isOver)
        {
            return;
        }
        if (conditionID == ConditionType.TimeLimit)
        {
            // With parm 120 and 30.6 s elapsed, this gives 90 (truncated). After the limit it goes
            // negative and falls below finishNumber 0.
            number = param - (int)(Time.timeSinceLevelLoad - beginTime);
        }
        else if (conditionID == ConditionType.KeepHealth)
        {
            Agent hero = LevelSys.Instance.GetHero();
            // Without a hero, or with a max health of 0, the last value is kept.
            if (hero != null && hero.BlackBoard.BaseSetup.MaxHealth > 0)
            {
                // A hero with 37 of 50 health gives 74.
                number = (int)(hero.BlackBoard.Health * 100 / hero.BlackBoard.BaseSetup.MaxHealth);
            }
        }
    }

    private void OnBattleVictory(LevelType type, int levelID)
    {
        // One last sample at victory. isOver then freezes number against later Update calls.
        Update();
        if (conditionID == ConditionType.Clearance)
        {
            number = 1;
        }
        isOver = true;
    }
}
