/*
 * Reports a guide step and sub-step to GuideMgr the first time the hero's collider enters, then
 * disables itself so it cannot fire again.
 */
using UnityEngine;

public class GuideFlockTrigger : TriggerBehaviour
{
    public int guideStep;
    public int guideSubStep;

    private bool isTrigger = false;

    private void Start()
    {
    }

    private void OnTriggerEnter(Collider other)
    {
        if (isTrigger)
        {
            return;
        }
        if (IsHeroCollider(other))
        {
            GuideMgr.Instance.on_Trriger_Guide(guideStep,guideSubStep);
            isTrigger = true;
            this.gameObject.SetActive(false);
        }
    }
}
