/*
 * Counts enemy kills and headshots during a battle and adds each kill, and each headshot, to the
 * timed-challenge progress kept by OperateCenter. Initialize resets both counters and subscribes
 * to enemy deaths, and Uninitialize removes that same handler, so the two calls must bracket the
 * battle.
 */
using rallario;

public class BattleStatisComp : ModeCompBase
{
	private int KillEnemyCount;
    private int HeadShotCount;

	public BattleStatisComp()
	{
	
	}

    public override void Initialize()
    {
        base.Initialize();

        m_type = ModeComponentType.COMP_STATISTICS;
        KillEnemyCount = 0;
        HeadShotCount = 0;
        Messenger.AddListener<Agent, AgentActionDeath>("MSG_ENEMY_DEATH", OnEnemyDeath);
    }

    public override void Uninitialize()
    {
        Messenger.RemoveListener<Agent, AgentActionDeath>("MSG_ENEMY_DEATH", OnEnemyDeath);
    }

    private void OnEnemyDeath(Agent dead, AgentActionDeath actionDeath)
    {
        ++KillEnemyCount;
        // Adds one only when the killing hit struck the head; a kill to any other body part leaves
        // the count unchanged.
        HeadShotCount = (actionDeath.BodyPart != BodyPart.Head) ? HeadShotCount : HeadShotCount + 1;
        OperateCenter.Instance.AddChallengeSaveMissionComplate(OperateCenter.Instance.TimedChallengeActiveId, 1, EnmActiveType.EnmActiveTypeTimedChallengeKill);
        if (actionDeath.BodyPart == BodyPart.Head)
        {
            OperateCenter.Instance.AddChallengeSaveMissionComplate(OperateCenter.Instance.TimedChallengeActiveId, 1, EnmActiveType.EnmActiveTypeTimedChallengeHeadshot);
        }
    }
}
