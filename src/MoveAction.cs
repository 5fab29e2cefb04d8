/*
 * Guides the player to walk to a trigger in the level. PerformAction swaps the player's rocker
 * handler for a filter and places a ground marker at the trigger flock chosen from triggerFinish.
 * It can also lift the move rocker above the guide mask and shows a direction effect for "Forward"
 * or "RightForward". FreeAction reverses the handler swap, rocker parent and effect, runs post
 * actions and destroys the marker; nothing in this class finishes the sub-step.
 */
using UnityEngine;

public class MoveAction : GuideBaseAction
{
    
    private GameObject markObject;

    private Transform bg;

    private Transform originParent;

    private Transform moveRocker;

    private GameObject moveEffect;

    private Transform moveEffctParent;

    private Transform moveBg;

    /// <summary>
    /// Static so that the static rocker filter can reach it; it is assigned only in the mask case.
    /// </summary>
    public static Transform moveCenter;

    public enum MoveDir 
    {
        Forward, //正前
        RightForward,//右前
        None //默认
    }

    /// <summary>
    /// Static direction read by the rocker filter; it keeps its value from one PerformAction until
    /// the next.
    /// </summary>
    private static MoveDir type;

    public MoveAction ()
	{}

    /// <summary>
    /// Every rocker event reaches the player handler, but in Forward mode Move events are first
    /// limited to non-negative vertical input. Example: an offset of (0.4, -0.3) becomes (0, 0),
    /// and (0.4, 0.6) becomes (0, 0.6).
    /// </summary>
    public static void MoveDectOnRockerEvent(Rocker.RockerData data)
    {
        if (data.name.Equals("Move"))
        {
            if (type == MoveDir.Forward)
            {
                // The on-screen knob is also clamped to the vertical centre line and the upper
                // half, so it matches the limited input.
                float zy = moveCenter.transform.localPosition.y;
                if (zy < 0)
                {
                    zy = 0;
                }
                moveCenter.transform.localPosition = new Vector3(0, zy,0);

                float zzy = data.offset.y;
                if (zzy < 0)
                {
                    zzy = 0;
                }
                data.offset.Set(0,zzy);

                PlayerControlsMobile.OnRockerEvent(data);
            }
            else
            {
                PlayerControlsMobile.OnRockerEvent(data);
            }
        }
        else
        {
            PlayerControlsMobile.OnRockerEvent(data);    
        }
    }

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

        Rocker.RockerEvent -= PlayerControlsMobile.OnRockerEvent;
        Rocker.RockerEvent += MoveDectOnRockerEvent;

        // The marker prefab is loaded and instantiated each time the step runs, and FreeAction
        // destroys the instance.
        GameObject go = UnGfx.Load("Prefabs/ef_xinshouyindao") as GameObject;
        markObject = GameObject.Instantiate(go) as GameObject;
        string str1 = guideAttr.triggerFinish;
        string str2 = "boxcollider_";
        int index = str1.IndexOf(str2);
        // triggerFinish must contain "boxcollider_" followed by a number. For example,
        // "boxcollider_3" gives 3, which selects flock index 2.
        int index2 = int.Parse(str1.Substring(index + str2.Length));
        GuideFlockDataCenter dataCenter = GuideMgr.Instance.GetGuideFlockDataCenter();
        LevelFlock flock = dataCenter.GetLevelGuideFlock(index2 - 1);

        GameObject guideRoot = dataCenter.GetGuideRootGameObject();
        markObject.transform.parent = guideRoot.transform;
        Vector3 position = flock.Trigger.normalAttr.Position;
        // The marker takes the trigger's x and z with a y of -0.05, and the utility call then
        // adjusts it to the ground.
        markObject.transform.localPosition = new Vector3(position.x, - 0.05f, position.z);
        markObject.transform.localScale = Vector3.one;
		Utility_GameObject.AdjustCharacterToLand (markObject);

        moveRocker = GameObject.Find("Client/UI Root/Battle/RockerMove").transform;
		// In the mask case the rocker is moved under the guide background and toggled off and on,
		// and its original parent is saved so FreeAction can restore it.
		if(guideAttr.maskType == (int)EGuideMaskType.MaskBg_ClickEvent){

            bg = GuideMgr.Instance.uiGuide.bgObject.transform;
            originParent = moveRocker.transform.parent;
            moveRocker.transform.parent = bg;

            moveCenter = moveRocker.transform.Find("Bg/Center");
            moveRocker.gameObject.SetActive(false);
			moveRocker.gameObject.SetActive(true);

		}
        // "Forward" shows the direction effect unrotated and "RightForward" rotates it -45 degrees
        // about Z; both place it at the rocker's local position under the rocker's parent. Any
        // other value, or null, leaves the effect alone and sets no direction limit.
        if (param != null)
        {
            if (param.Equals("Forward"))
            {
                moveEffect = GameObject.Find("Client/UI Root/Guide/ef_xiangshang");
                moveEffctParent = moveEffect.transform.parent;
                moveEffect.transform.parent = moveRocker.transform.parent;
                moveEffect.transform.localPosition = moveRocker.transform.localPosition;
                UnityEngine.Quaternion quat = new UnityEngine.Quaternion();
                quat.eulerAngles = new UnityEngine.Vector3(0, 0, 0);
                moveEffect.transform.localRotation = quat;
                moveEffect.SetActive(true);
                type = MoveDir.Forward;
            }
            else if (param.Equals("RightForward"))
            {
                moveEffect = GameObject.Find("Client/UI Root/Guide/ef_xiangshang");
                moveEffctParent = moveEffect.transform.parent;
                moveEffect.transform.parent = moveRocker.transform.parent;
                moveEffect.transform.localPosition = moveRocker.transform.localPosition;
                UnityEngine.Quaternion quat = new UnityEngine.Quaternion();
                quat.eulerAngles = new UnityEngine.Vector3(0, 0, -45);
                moveEffect.transform.localRotation = quat;
                moveEffect.SetActive(true);

                type = MoveDir.RightForward;
            }
            else
            {
                type = MoveDir.None;
            }

        }
        else
        {
            type = MoveDir.None;
        }

    }

    
	public override void FreeAction ()
	{
		
		base.FreeAction ();
		if(guideAttr.voice!=null)
		{
			SoundMgr.Instance.StopGuideVoice ();
		}

        Rocker.RockerEvent -= MoveDectOnRockerEvent;
        Rocker.RockerEvent += PlayerControlsMobile.OnRockerEvent;
        if(guideAttr.maskType == (int)EGuideMaskType.MaskBg_ClickEvent){
            moveRocker.transform.parent = originParent;

			moveRocker.gameObject.SetActive(false);
			moveRocker.gameObject.SetActive(true);
        }

        if (moveEffect != null)
        {
            moveEffect.transform.parent = moveEffctParent;
            moveEffect.SetActive(false);
        }
		// Post actions run when the step is freed, not when the trigger is reached.
		GuideActionMgr.Instance.DealPostAction (guideAttr);
        GameObject.Destroy(markObject);
	}


}
