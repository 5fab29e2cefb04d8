/*
 * PerformAction pauses AI and starts a coroutine that waits one second, then runs the step's post
 * actions and finishes the sub-step. The manager also falls back to this class for unknown action
 * types.
 */
using UnityEngine;
using System.Collections;

public class MovieAction : GuideBaseAction
{
	

	public override void InitGuideAttr (GuideAttr attr)
	{
		guideAttr=attr;
		
		
    }
    


	 public override void PerformAction(string param)
	{

		base.PerformAction (param);
		string cutScene=guideAttr.actionParam;
        Client.StartMonoCoroutine(OnStartCutScene(cutScene));
    }

	IEnumerator OnStartCutScene(string cutScene)
    {
		// WaitForSeconds uses scaled time, so the delay stretches if Time.timeScale is lowered.
		yield return new WaitForSeconds (1);
		
		GuideActionMgr.Instance.DealPostAction (guideAttr);
		
		GuideMgr.Instance.on_Trigger_SubStep_Finish (guideAttr.guideStep, guideAttr.guideSubStep);
	}

	

	public override void FreeAction ()
	{
		base.FreeAction ();
		
	}

}
