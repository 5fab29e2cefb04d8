/// <summary>
/// The AI of a bot standing in for a player in the versus modes. It replaces the enemy AI after
/// the bot is made; GenAIData takes the ranges from the bot's PvpEnemyAi row, and a bot fights
/// back at whoever hurts it.
/// </summary>
public class ComponentRobot : ComponentEnemy
{
    private int aiID;

    public void GenAIData(int id)
    {
        aiID = id;
        ReadAiData();
        SetupGOAP();
    }

    protected override void ReadAiData()
    {
        PvpEnemyAi ai = DataCenter.Instance.PvpEnemyAiDB[aiID];
        if (ai != null)
        {
            Owner.BlackBoard.SightRange = ai.guardRange;
            Owner.BlackBoard.WeaponRange = ai.attackRange;
        }
        Owner.WorldState.SetProperty(PropertyKey.FightBack, true);
    }
}
