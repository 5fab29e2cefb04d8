/*
 * Fires both notifies on any trigger entry, so whichever link type is configured wakes its target,
 * then finishes and deactivates.
 */
using UnityEngine;

public class SwitchTarget : BaseSwitch {

    public override void Initilize()
    {
        base.Initilize();
        SetFinish(false);
    }

    public override void OnTriggerEnter(Collider other)
    {
        base.OnTriggerEnter(other); 

        BeginToNotify();
        EndToNotify();
        SetFinish(true);
        this.gameObject.SetActive(false);
       
    }

}
