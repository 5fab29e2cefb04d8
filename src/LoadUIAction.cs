/*
 * Shows a UI object named by actionParam and waits for it to be clicked. The lookup uses
 * Transform.Find under "Client", which also finds inactive children, then activates the object and
 * adds ClickListener. The click hides the object again, unhooks the listener, runs post actions
 * and finishes the sub-step.
 */
using UnityEngine;

public class LoadUIAction : GuideBaseAction
{

    private GameObject clickObject;

    public override void InitGuideAttr(GuideAttr attr)
    {
        guideAttr = attr;

    }

    public override void PerformAction(string param)
    {
        base.PerformAction(param);
        if (guideAttr.voice != null)
        {
            SoundMgr.Instance.PlayGuideClip(guideAttr.voice);
        }
        // Reads guideAttr.actionParam rather than param; when run as a step's main action through
        // the manager, these are the same string.
        string clickName = "UI Root/" + guideAttr.actionParam;
        clickObject = GameObject.Find("Client").transform.Find(clickName).gameObject;
        clickObject.SetActive(true);
        UIEventListener.Get(clickObject).onClick += ClickListener;
    }



    public override void FreeAction()
    {
        base.FreeAction();
        if (guideAttr.voice != null)
        {
            SoundMgr.Instance.StopGuideVoice();
        }
    }


    public void ClickListener(GameObject go)
    {
        clickObject.SetActive(false);
        UIEventListener.Get(go).onClick -= ClickListener;

        GuideActionMgr.Instance.DealPostAction(guideAttr);
        GuideMgr.Instance.on_Trigger_SubStep_Finish(guideAttr.guideStep, guideAttr.guideSubStep);
    }

}
