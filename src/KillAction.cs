/*
 * Guides the player to kill an enemy with the fire button. PerformAction swaps the player's rocker
 * handler for a filter that passes on only the Fire rocker. It can lift the fire button above the
 * guide mask, places a pointer effect on it and subscribes to the enemy-death message. A death
 * runs post actions and finishes the sub-step. FreeAction restores the rocker handler, the
 * subscription, the effect and the button's parent.
 */
using UnityEngine;

public class KillAction : GuideBaseAction
{

    private GameObject shootObject;

    private GameObject parent;

    private GameObject fire;

    private bool listeningForDeath;

    public override void InitGuideAttr(GuideAttr attr)
    {
        guideAttr = attr;
    }

 
    
	/// <summary>
	/// Static, so the same delegate can be added to and removed from Rocker.RockerEvent. Events
	/// from any other rocker are dropped, so during this step only firing reaches the player
	/// handler.
	/// </summary>
	public static void FireDectOnRockerEvent(Rocker.RockerData data)
	{
		if(data.name.Equals("Fire"))
		{
			PlayerControlsMobile.OnRockerEvent(data);
			
			return;
		}
		else 
		{
			return;
		}
	}


    public override void PerformAction(string param)
    {
        base.PerformAction(param);

        if (guideAttr.voice != null)
        {
            SoundMgr.Instance.PlayGuideClip(guideAttr.voice);
        }
        shootObject = GameObject.Find ("Client/UI Root/Battle/RockerFire");
        // Saved before any reparenting, so FreeAction can return the button in the mask case.
        parent = shootObject.transform.parent.transform.gameObject;
        // Removing and then adding swaps the handlers; FreeAction does the reverse to put the
        // player handler back.
        Rocker.RockerEvent -= PlayerControlsMobile.OnRockerEvent;
        Rocker.RockerEvent += FireDectOnRockerEvent;
        switch (guideAttr.maskType)
        {
            case (int)EGuideMaskType.MaskBg_ClickEvent:
                {
                    GameObject whiteBgObject = GameObject.Find("Client/UI Root/Guide/bg");
                    shootObject.transform.parent = whiteBgObject.transform;
                    shootObject.SetActive(false);
                    shootObject.SetActive(true);
                    whiteBgObject.SetActive(true);
                }
                break;
            case (int)EGuideMaskType.MaskBg_WithClickEvent:
                break;
        }

        // GameObject.Find only returns active objects, while Transform.Find also finds inactive
        // children. The fallbacks therefore search next to the fire button and then under the mask
        // background.
        fire = GameObject.Find("Client/UI Root/Guide/ef_dianji_kaihuo");
        if (fire == null)
        {
            Transform fireTransform = shootObject.transform.parent.Find("ef_dianji_kaihuo");
            if (fireTransform == null)
            {
                fireTransform = shootObject.transform.root.Find("UI Root/Guide/bg/ef_dianji_kaihuo");
            }
            fire = fireTransform.gameObject;
        }
        fire.transform.parent = shootObject.transform.parent;
        fire.transform.localPosition = shootObject.transform.localPosition;
        // The whole angle is used as the Z rotation, with no modulo, unlike ClickAction.
        float rotate_z = float.Parse(guideAttr.angle.ToString());
        UnityEngine.Quaternion quat = new UnityEngine.Quaternion();
        quat.eulerAngles = new UnityEngine.Vector3(0, 0, rotate_z);
        fire.transform.localRotation = quat;
        fire.SetActive(true);
        // Any enemy death completes the step; the target and the death details are not checked.
        Messenger.AddListener<Agent, AgentActionDeath>("MSG_ENEMY_DEATH", (Callback<Agent, AgentActionDeath>)KillEnemy);
        // The flag stops FreeAction from removing the listener a second time after KillEnemy has
        // already done so.
        listeningForDeath = true;
	}

    void KillEnemy(Agent target,AgentActionDeath deathInfo) 
    {
        GuideActionMgr.Instance.DealPostAction(guideAttr);

        Messenger.RemoveListener<Agent, AgentActionDeath>("MSG_ENEMY_DEATH", (Callback<Agent, AgentActionDeath>)KillEnemy);
        listeningForDeath = false;
        
        GuideMgr.Instance.on_Trigger_SubStep_Finish(guideAttr.guideStep,guideAttr.guideSubStep);
	}
    public override void FreeAction()
    {
		base.FreeAction ();
		if(guideAttr.voice!=null)
        {
			SoundMgr.Instance.StopGuideVoice ();
		}
		Rocker.RockerEvent += PlayerControlsMobile.OnRockerEvent;
		Rocker.RockerEvent -= FireDectOnRockerEvent;
        if (listeningForDeath)
        {
            Messenger.RemoveListener<Agent, AgentActionDeath>("MSG_ENEMY_DEATH", (Callback<Agent, AgentActionDeath>)KillEnemy);
            listeningForDeath = false;
        }
        fire.SetActive(false);
        switch (guideAttr.maskType)
        {
            case (int)EGuideMaskType.MaskBg_ClickEvent:
                {
                    shootObject.transform.parent = parent.transform;
                }
                break;
            case (int)EGuideMaskType.MaskBg_WithClickEvent:
                break;
        }
    }
}
