/*
 * Guide action for entering a vehicle: after pausing AI and playing the voice, it stores its
 * finish handler in the static enterVehiclerCall delegate. Whatever invokes that delegate clears
 * it, runs the step's post actions and finishes the sub-step.
 */
using UnityEngine;

public class EnterVehiclerAction : GuideBaseAction
{

	public delegate void EnterVehiclerCall();

	public static EnterVehiclerCall enterVehiclerCall;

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
		
		enterVehiclerCall = new EnterVehiclerCall(AimedFinishListener);

        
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
		enterVehiclerCall = null;
		
		GuideActionMgr.Instance.DealPostAction (guideAttr);

        GuideMgr.Instance.on_Trigger_SubStep_Finish(guideAttr.guideStep, guideAttr.guideSubStep);

	}



}
