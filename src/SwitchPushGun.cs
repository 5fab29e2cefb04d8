/*
 * When the local owner agent enters, advances the weapon push step for the current level and
 * deactivates. It never marks itself finished or notifies.
 */
using UnityEngine;

public class SwitchPushGun : BaseSwitch {

    private Agent agent;

    public override void OnTriggerEnter(Collider other)
    {
        agent = other.gameObject.GetComponent<Agent>();
        if (agent != null&&agent.IsOwner)
        {
            WeaponPushMgr.Instance.PushGunStep(LevelSys.Instance.GetCurLevelID());
            this.gameObject.SetActive(false);
        }
    }




}
