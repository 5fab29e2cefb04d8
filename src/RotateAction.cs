/*
 * Runs a guide step that takes the rocker's drag events away from player control, still forwarding
 * each one to the player, and finishes once the player aims or turns far enough. A finish string
 * of "rotate" selects aim mode: a frame and a line follow the first enemy on every drag, and the
 * step ends when aimeShotCall is invoked. Any other finish string is parsed as an angle threshold
 * on summed horizontal drag. State is static because the rocker handler is static. FreeAction must
 * follow PerformAction on the same instance to restore the rocker handler and the cross-screen's
 * parent.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class RotateAction : GuideBaseAction
{
    public enum RotateType
    {
        Aim,
        Angle,
    }
    public delegate void AimedShotCall();
    //使用开镜需要的回调，回调需要约定好相应名称
    public static AimedShotCall aimeShotCall;
     private Transform originParent;

    private Transform crossScreen;
    private Transform bg;
    //框
    public static GameObject kuangObj;
    //线
    GameObject line;
    public static GuideLine guideLine;
    /// <summary>
    /// Angle threshold parsed from the finish string; nowAngle is the signed sum of drag delta.x
    /// since PerformAction.
    /// </summary>
    public static float maxAngle;
    public static float nowAngle;

    static GuideAttr tempGuideAttr;
    static RotateType type;

    //十字区操作
    public static void CrossDectOnRockerEvent(Rocker.RockerData data)
    {
        if (data.name.Equals("CrossScreen"))
        {
            if (type == RotateType.Aim)
            {
                PlayerControlsMobile.OnRockerEvent(data);
                setPos();
            }
            else
            {
                PlayerControlsMobile.OnRockerEvent(data);
                // Example: with maxAngle 90, drags of 40, 30 and 25 sum to 95 and finish; drags of
                // 40 and -40 cancel back to 0.
                nowAngle += data.delta.x;
                //调用开镜
                if (Mathf.Abs(nowAngle) >= maxAngle)
                {
                    FindEnemy();
                }
            }
        }
    }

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
        tempGuideAttr = guideAttr;
        Rocker.RockerEvent -= PlayerControlsMobile.OnRockerEvent;
        // Assignment replaces every subscriber, not just the one removed above; FreeAction
        // restores the player handler the same way.
        Rocker.RockerEvent = CrossDectOnRockerEvent;
        nowAngle = 0;
        if (guideAttr.triggerFinish.Equals("rotate"))
        {
            type = RotateType.Aim;
            aimeShotCall = FindEnemy;
            line = GuideMgr.Instance.uiGuide.line;
            line.SetActive(true);
            // guideLine must be set before setPos, which draws the line.
            guideLine = line.GetComponent<GuideLine>();
            setPos();
        }
        else
        {
            type = RotateType.Angle;
            // float.Parse throws if the finish string is neither "rotate" nor a number.
            maxAngle = float.Parse(guideAttr.triggerFinish);
            aimeShotCall = FindEnemy;
        }

        if (guideAttr.maskType == 1)
        {
            bg = GuideMgr.Instance.uiGuide.bgObject.transform;
            // Moves the cross-screen drag area under the guide background and keeps its old parent
            // for FreeAction. Disabling and re-enabling it re-runs its enable handling under the
            // new parent.
            crossScreen = GameObject.Find("Client/UI Root/Battle/RockerCrossScreen").transform;
            originParent = crossScreen.transform.parent;
            crossScreen.transform.parent = bg;
            crossScreen.gameObject.SetActive(false);
            crossScreen.gameObject.SetActive(true);
        }
    }

    private static void setPos()
    {
        // The enemy's world position is mapped through the main camera to screen space, then
        // through the UI camera back to world space, so the frame sits over the enemy on screen.
        Vector3 enemyPos = GuideMgr.Instance.fristEnemy.transform.position;
        //屏幕坐标
        enemyPos = Camera.main.WorldToScreenPoint(enemyPos);
        //UI坐标
        enemyPos = UICamera.mainCamera.ScreenToWorldPoint(enemyPos);
        kuangObj = GuideMgr.Instance.uiGuide.kuangObject;
        kuangObj.transform.position = enemyPos;

        Vector3 pos = kuangObj.transform.localPosition;
        UISprite enemySprite = UIHelper.Child(kuangObj.transform, "Sprite").gameObject.GetComponent<UISprite>();
        // The frame is raised above the enemy by the enemy sprite's height, in local units.
        kuangObj.transform.localPosition = new Vector3(pos.x, pos.y + enemySprite.height, 0);

        kuangObj.SetActive(true);

        //设置tip的坐标和线的长度
        GameObject tip = GuideMgr.Instance.uiGuide.tipObject;
        UISprite tipSprite = tip.GetComponent<UISprite>();
        // start equals the frame's raised local position. end is offset from the tip by half its
        // width right and half its height down, and SetDir(end, start) draws from that point
        // toward the frame.
        Vector3 start = new Vector3(pos.x, pos.y + enemySprite.height, 0);
        Vector3 end = tip.transform.localPosition + new Vector3(tipSprite.width / 2, -tipSprite.height / 2, 0);
        guideLine.SetDir(end, start);
    }
    //查找瞄准的点
    public static void FindEnemy()
    {
        // Clearing the callback first stops a later aimed shot from finishing this step a second
        // time.
        aimeShotCall = null;
        GuideActionMgr.Instance.DealPostAction(tempGuideAttr);
        GuideMgr.Instance.on_Trigger_SubStep_Finish(tempGuideAttr.guideStep,tempGuideAttr.guideSubStep);
    }

    public override void FreeAction()
    {
        base.FreeAction();
        if (guideAttr.voice != null)
        {
            SoundMgr.Instance.StopGuideVoice();
        }
        if (line != null)
        {
            line.SetActive(false);
        }
        if (kuangObj != null)
        {
            kuangObj.SetActive(false);
        }
        Rocker.RockerEvent -= CrossDectOnRockerEvent;
        Rocker.RockerEvent = PlayerControlsMobile.OnRockerEvent;
        if (guideAttr.maskType == 1)
        {
            crossScreen.transform.parent = originParent;
            crossScreen.gameObject.SetActive(false);
            crossScreen.gameObject.SetActive(true);
        }
    }
}
