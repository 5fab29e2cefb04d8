/*
 * Guide action that only pauses AI through the base class and plays the step's voice, then stops
 * the voice and resumes AI when freed; nothing in this class finishes the sub-step.
 */
using UnityEngine;

public class CameraAction : GuideBaseAction
{


	public override void InitGuideAttr (GuideAttr attr)
	{
		guideAttr = attr;

    }

	public override void PerformAction (string param)
	{
		base.PerformAction (param);
		if(guideAttr.voice!=null)
		{
			SoundMgr.Instance.PlayGuideClip (guideAttr.voice);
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


	public void ShowGuideUI()
	{}

	public void ClickListener(GameObject go)
	{}


}
