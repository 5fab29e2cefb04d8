/*
 * Listens to its AgentHuman's actions. The first injury that leaves health below 90% of maximum
 * asks WeaponPushMgr to try a gun recommendation for the current level. isPush keeps this to one
 * request per component.
 */
using UnityEngine;

public class AgentInjurePushWeapon : MonoBehaviour
{
    bool isPush = false;

    public AgentHuman Owner { get; private set; }

    void Awake()
    {
        Owner = transform.GetComponent<AgentHuman>();
        Owner.BlackBoard.AimAnimationsEnabled = true;
        Owner.BlackBoard.ActionHandler += HandleAction;
    }

    public void HandleAction(AgentAction a)
    {
        if (a.Type == AgentActionFactory.Type.Injury && (Owner.BlackBoard.Health / Owner.BlackBoard.BaseSetup.MaxHealth) < 0.9 && !isPush)
        {
            isPush = true;
            WeaponPushMgr.Instance.PushGunStep(LevelSys.Instance.GetCurLevelID());
        }
    }


}
