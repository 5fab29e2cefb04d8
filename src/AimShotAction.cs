/*
 * Runs the aiming step of a guide: it pauses AI through the base class and plays the step's voice.
 * If the current actor's blackboard already holds a dangerous enemy, the sub-step finishes at
 * once. Otherwise the class places its finish handler in the static aimeShotCall delegate, and
 * whatever invokes that delegate later completes the step.
 */
using UnityEngine;

public class AimShotAction : GuideBaseAction
{


	public delegate void AimedShotCall();

	public static AimedShotCall aimeShotCall;

	public override void InitGuideAttr (GuideAttr attr)
	{
		guideAttr=attr;
    }


	public override void PerformAction (string param)
	{
		base.PerformAction (param);
		if(guideAttr.voice!=null)
		{
			SoundMgr.Instance.PlayGuideClip (guideAttr.voice);
		}
		AgentBlackBoard bb = BattleMgr.Ins.GetNowBlackActor ();
        if (bb != null && bb.DangerousEnemy != null)
        {
            // This immediate path finishes the sub-step without running the step's post actions;
            // only AimedFinishListener calls DealPostAction.
            GuideMgr.Instance.on_Trigger_SubStep_Finish(guideAttr.guideStep, guideAttr.guideSubStep);
        }
        else
        {
            aimeShotCall = new AimedShotCall(AimedFinishListener);
        }
        
	}

    
	public override void FreeAction ()
	{
		base.FreeAction ();
		if(guideAttr.voice!=null)
		{
			SoundMgr.Instance.StopGuideVoice ();
		}
	}




	public void AimedFinishListener()
	{
		// The delegate is cleared first, so a second invocation of the same stored handler cannot
		// happen through aimeShotCall.
		aimeShotCall = null;

		GuideActionMgr.Instance.DealPostAction (guideAttr);

		GuideMgr.Instance.on_Trigger_SubStep_Finish (guideAttr.guideStep, guideAttr.guideSubStep);

	}




}
