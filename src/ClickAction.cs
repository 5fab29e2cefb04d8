/*
 * Guides the player to tap one or more UI widgets. PerformAction pauses AI, plays the voice,
 * clears the rocker handler and starts DealClick as a coroutine. At the end of the frame DealClick
 * finds the widgets under "Client/UI Root/" and hooks ClickListener; it can also lift the first
 * widget above the guide mask and place a pointer effect on it. ClickListener undoes those
 * changes, runs post actions and finishes the sub-step, then passes the click on to the widget's
 * original handler.
 */
using UnityEngine;
using System.Collections;
using LuaInterface;

public class ClickAction : GuideBaseAction
{

	/// <summary>
	/// The original parent of clickObject, saved only when the widget is moved under the mask
	/// background, so that ClickListener can put it back.
	/// </summary>
	private GameObject parent;
	
	private GameObject clickObject;
	
	private GameObject fire;

    private Transform fireParent;

	/// <summary>
	/// The existing onClick handler of a single widget. ClickListener replaces it for the guided
	/// click, then restores and invokes it afterwards.
	/// </summary>
	private UIEventListener.VoidDelegate CallBack;

	private Coroutine Routine;

	public override void InitGuideAttr (GuideAttr attr)
	{
		guideAttr = attr;
	}

    private IEnumerator DealClick(string param)
    {
        yield return new WaitForEndOfFrame();
        // Widget names containing these markers first ask the storage UI, if one exists, to show
        // gun 1101.
        if (param.Contains("Abtn_noob") || param.Contains("Ubtn_noob"))
        {
            if (StorageMgr.Instance.storage != null)
            {
                StorageMgr.Instance.storage.ShowGunById(1101);
            }
        }
        // A comma-separated list adds ClickListener alongside each named widget's existing
        // handlers. Only the first widget becomes clickObject, which the mask and pointer code
        // use. Example: "A/btn,B/btn" hooks "Client/UI Root/A/btn" and "Client/UI Root/B/btn".
        if (param.Contains(","))
        {
            string[] widgetNames = param.Split(',');
            for (int i = 0; i < widgetNames.Length; ++i)
            {
                string clickName = "Client/UI Root/" + widgetNames[i];
                if (i == 0)
                {
                    clickObject = GameObject.Find(clickName);
                    if (clickObject != null)
                        UIEventListener.Get(clickObject).onClick += ClickListener;
                }
                else
                {
                    var go = GameObject.Find(clickName);
                    if (go != null)
                        UIEventListener.Get(go).onClick += ClickListener;
                }
            }
        }
        else
        {
            // A single name replaces the widget's handlers with ClickListener after saving them in
            // CallBack. If the widget is missing, the step is logged and the coroutine ends
            // without hooking anything.
            clickObject = GameObject.Find("Client/UI Root/" + param);
            if (clickObject == null)
            {
                Debugger.Log("guideAttr--->" + guideAttr.guideStep + "   " + guideAttr.guideSubStep + "   " + param);
                yield break;
            }
            if (clickObject != null)
            {
                CallBack = UIEventListener.Get(clickObject).onClick;
                UIEventListener.Get(clickObject).onClick = ClickListener;
            }

        }

        switch (guideAttr.maskType)
        {
            case (int)EGuideMaskType.MaskBg_ClickEvent:
                {
                    GameObject whiteBgObject = GameObject.Find("Client/UI Root/Guide/bg");
                    parent = clickObject.transform.parent.gameObject;
                    clickObject.transform.parent = whiteBgObject.transform;
                    // Deactivating and reactivating after the parent change runs the widget's
                    // disable and enable handling again under its new parent.
                    clickObject.SetActive(false);
                    clickObject.SetActive(true);
                }
                break;
            case (int)EGuideMaskType.MaskBg_WithClickEvent:
                break;
        }

        // A nonzero angle shows the directional effect rotated about Z by angle modulo 1000
        // degrees, so 1090 gives 90; zero shows the finger-tap effect unrotated. Either effect
        // moves under the widget's parent at the widget's local position, and the effect's own
        // parent is saved for ClickListener.
        if (guideAttr.angle != 0)
        {
            int angle = guideAttr.angle % 1000;
            fire = GuideMgr.Instance.uiGuide.fire;
            fireParent = fire.transform.parent.transform;
            fire.transform.parent = clickObject.transform.parent;
            fire.transform.localPosition = clickObject.transform.localPosition;
            float rotate_z = float.Parse(angle.ToString());
            UnityEngine.Quaternion quat = new UnityEngine.Quaternion();
            quat.eulerAngles = new UnityEngine.Vector3(0, 0, rotate_z);
            fire.transform.localRotation = quat;
            fire.SetActive(true);
        }
        else
        {
            fire = GuideMgr.Instance.uiGuide.fingersClick;
            fireParent = fire.transform.parent.transform;
            fire.transform.parent = clickObject.transform.parent;
            fire.transform.localPosition = clickObject.transform.localPosition;
            fire.SetActive(true);
        }
        // PerformAction stores Routine once the coroutine has started, so this stops the coroutine
        // as it finishes.
        if (Routine != null)
        {
            Client.StopMonoCoroutine(Routine);
        }
    }
	
	public override void PerformAction (string param)
	{
				
		base.PerformAction (param);

		if(guideAttr.voice!=null)
		{
			SoundMgr.Instance.PlayGuideClip (guideAttr.voice);
		}

        Routine = Client.StartMonoCoroutine(DealClick(param));


		// Clearing the rocker event blocks joystick input until ClickListener restores the player
		// handler.
		Rocker.RockerEvent=null;
	}
	
	
	
	public override void FreeAction ()
	{
		base.FreeAction ();
		if(guideAttr.voice!=null)
		{
			SoundMgr.Instance.StopGuideVoice ();
		}
	}

	
	public void ClickListener(GameObject go)
	{
		Rocker.RockerEvent=PlayerControlsMobile.OnRockerEvent;

		// Only the clicked widget is unhooked; with a comma list, the other widgets keep
		// ClickListener.
		UIEventListener.Get(go).onClick-=ClickListener;
					
		GuideActionMgr.Instance.DealPostAction(guideAttr);

        switch (guideAttr.maskType)
        {
            case (int)EGuideMaskType.MaskBg_ClickEvent:
                {
                    if (clickObject != null)
                    {
                        if (parent == null)
                        {
                            GameObject.Destroy(clickObject);
                        }
                        else
                        {
                            clickObject.transform.parent = parent.transform;
                        }
                    }
                }
                break;
            case (int)EGuideMaskType.MaskBg_WithClickEvent:
                break;
        }
        if (clickObject != null)
        {
            clickObject.SetActive(false);
            clickObject.SetActive(true);
        }

        if (fire != null)
        {
            fire.transform.parent = fireParent;
        }

        fire.SetActive(false);
		GuideMgr.Instance.on_Trigger_SubStep_Finish(guideAttr.guideStep,guideAttr.guideSubStep);
	
        // When a handler was saved, it is put back on the widget unless actionParam is a comma
        // list. It is then called with the clicked object, so the widget's usual behaviour still
        // runs after the sub-step finishes.
        if (CallBack != null)
        {
            if (!guideAttr.actionParam.Contains(","))
            {
                UIEventListener.Get(go).onClick = CallBack;
            }
            CallBack(go);
        }
	}

	
}
