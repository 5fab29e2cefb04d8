using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The AI of an enemy. On Activate, which the level sends once it has set the enemy's stats, it
/// reads the enemy's EnemyAi row (guardRange is how far it sees, attackRange how far it shoots,
/// attackTime and attackInterval its bursts as "min,max" seconds) and gives the agent its goals:
/// wait, fight what it sees, follow up what it heard, patrol.
/// </summary>
public class ComponentEnemy : MonoBehaviour
{
    private static readonly GOAPActionType[] actionTypes =
    {
        GOAPActionType.Wait, GOAPActionType.Goto, GOAPActionType.GotoTarget, GOAPActionType.Reload, GOAPActionType.Attack,
    };

    protected Agent Owner { get; private set; }

    protected virtual void Awake()
    {
        Owner = GetComponent<Agent>();
    }

    public void Activate()
    {
        ReadAiData();
        SetupGOAP();
    }

    protected virtual void ReadAiData()
    {
        RoleAttr model = Owner.BlackBoard.ModelData;
        EnemyAi ai = (model != null && model.EAttr != null) ? DataCenter.Instance.EnemyAiDB[model.EAttr.aiId] : null;
        if (ai == null)
        {
            return;
        }
        Owner.BlackBoard.SightRange = ai.guardRange;
        Owner.BlackBoard.WeaponRange = ai.attackRange;
        SetRange(ref Owner.BlackBoard.GoapSetup.AttackTime, ai.attackTime);
        SetRange(ref Owner.BlackBoard.GoapSetup.AttackInterval, ai.attackInterval);
    }

    protected void SetupGOAP()
    {
        for (int i = 0; i < actionTypes.Length; i++)
        {
            if (Owner.GetAction(actionTypes[i]) == null)
            {
                Owner.AddGOAPAction(actionTypes[i]);
            }
        }
        Owner.AddGOAPGoal(GOAPGoalType.Wait);
        Owner.AddGOAPGoal(GOAPGoalType.KillTarget);
        Owner.AddGOAPGoal(GOAPGoalType.Alert);
        Owner.AddGOAPGoal(GOAPGoalType.Patrol);
        Owner.InitializeGOAP();
    }

    private static void SetRange(ref Vector2 range, string minMax)
    {
        if (string.IsNullOrEmpty(minMax))
        {
            return;
        }
        List<float> values = Utility.Str2FloatList(minMax);
        if (values.Count >= 2)
        {
            range = new Vector2(values[0], values[1]);
        }
    }
}
