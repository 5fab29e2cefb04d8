/*
 * Creates and runs the guide actions for each guide step. DealGuideAction frees the current
 * action, lays out the guide UI except for camera steps, and saves progress when the step asks for
 * it. It then runs an optional pre action and the main action, keeping only the main one for a
 * later FreeAction. DealPostAction runs a step's post action, and CreateAtion maps action-type
 * strings to action classes.
 */
using UnityEngine;

public class GuideActionMgr
{

	/// <summary>
	/// The only action this manager frees; pre and post actions are created, run and not kept, so
	/// their FreeAction is not called from here.
	/// </summary>
	private GuideBaseAction guideAction;

	/// <summary>
	/// Each construction replaces the static Instance, so the most recently built manager is the
	/// one reached through it.
	/// </summary>
	public GuideActionMgr ()
	{
		Instance = this;
	}

	public static GuideActionMgr Instance {
		get ;
		private set;
	}

	public void FreeAction ()
	{
		if (guideAction != null) {
			guideAction.FreeAction ();
			guideAction = null;
		}
	}

	public void DealGuideAction (GuideAttr attr)
	{
		// Freeing first resumes AI and stops the previous voice before the new step's actions
		// pause AI again.
		FreeAction ();
        if (!attr.actionType.Equals("camera") && GuideMgr.Instance.uiGuide != null)
        {
            GuideMgr.Instance.uiGuide.dealGuideAttrLayout(attr);
        }
        // A save value of 1 records the step as reached and reports the change for statistics; any
        // other value skips both.
        if (attr.save == 1)
        {
            // 存储引导
            GuideRecordMgr.Instance.SetGuideStep(attr.guideStep);
            DataStatistics.StatisticsGuideChange(attr.guideStep);
        }

        if (!string.IsNullOrEmpty(attr.preActionType))
        {
            GuideBaseAction preAction = CreateAtion(attr.preActionType);
            preAction.InitGuideAttr(attr);
            preAction.PerformAction(attr.preActionParam);
        }

		if (!string.IsNullOrEmpty(attr.actionType)) {
            guideAction = CreateAtion (attr.actionType);
			guideAction.InitGuideAttr (attr);
			guideAction.PerformAction (attr.actionParam);
		}
	}

	public void DealPostAction (GuideAttr attr)
	{
        if (!string.IsNullOrEmpty(attr.postActionType)) {
            GuideBaseAction guideAction = CreateAtion(attr.postActionType);
            guideAction.InitGuideAttr(attr);
            guideAction.PerformAction(attr.postActionParam);
        }
	}

	public GuideBaseAction CreateAtion (string actionType)
	{
		GuideBaseAction guideAction = null;
		// Any type not listed falls back to MovieAction, which finishes its sub-step after one
		// second.
		switch (actionType) {
		case "cutscene":
			guideAction = new MovieAction ();
			break;
		case "hideui":
			guideAction = new HideUIAction ();
			break;
		case "showui":
			guideAction = new ShowUIAction ();
			break;
		case "move":
			guideAction = new MoveAction ();
			break;
		case "rotate":
			guideAction = new RotateAction ();
			break;
		case "click":
			guideAction = new ClickAction ();
			break;
		case "aim":
			guideAction = new AimShotAction ();
			break;
        case "kill":
            guideAction = new KillAction();
            break;
        case "camera":
            guideAction = new CameraAction ();
            break;
		case "enter":
			guideAction = new EnterVehiclerAction ();
			break;	
		case "switchweapon":
			guideAction = new SwitchWeaponAction ();
			break;
        case "welcome":
            guideAction = new SwitchWeaponAction();
            break;
        case "show":
            guideAction = new LoadUIAction();
            break;        
        default:
            guideAction = new MovieAction();
			break;
		}
		return guideAction;

	}

}
