/*
 * Runs a guide step that plays its voice clip and then waits for a click on the UI object named by
 * param under the guide UI root. The click hides that object, runs the post actions and reports
 * the sub-step finished.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WelcomeAction : GuideBaseAction {
    
    private GameObject clickObject;
    public WelcomeAction()
    {

    }
    public override void InitGuideAttr(GuideAttr attr)
    {
        guideAttr = attr;
    }

    IEnumerator DealClick(string param)
    {
        // The lookup is deferred to the end of the frame, and GameObject.Find only returns active
        // objects.
        yield return new WaitForEndOfFrame();
        clickObject = GameObject.Find(GuideDefine.GUIDEUI_ROOT_PATH + param);
        UIEventListener.Get(clickObject).onClick += ClickListener;
    }

    public override void PerformAction(string param)
    {
        base.PerformAction(param);
        if (guideAttr.voice != null)
        {
            SoundMgr.Instance.PlayGuideClip(guideAttr.voice);
        }
        Client.StartMonoCoroutine(DealClick(param));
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
        // Unsubscribing keeps a later click from finishing the step twice.
        UIEventListener.Get(go).onClick -= ClickListener;
        GuideActionMgr.Instance.DealPostAction(guideAttr);
        GuideMgr.Instance.on_Trigger_SubStep_Finish(guideAttr.guideStep,guideAttr.guideSubStep);
    }
}
