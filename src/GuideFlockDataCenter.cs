/*
 * Loads a level data file for the guide, keeps its flocks in a list, and spawns trigger objects at
 * each flock's trigger position, rotation and scale under one shared root. Initialize must run
 * first, because it sets the object manager and the root that trigger creation uses.
 * DectGuideFlockTrigge reads "boxcollider_N" out of a guide's condition and finish strings and
 * spawns flock N's trigger, tagged with that guide's step and sub-step. ClearDataCenter drops the
 * loaded data and destroys the root together with every trigger under it.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuideFlockDataCenter
{
    private LevelDataInfo guideFlockDataInfor;
    private List<LevelFlock> guideFlockList = new List<LevelFlock>();
    private LevelObjectMgr levelObjectMgr;
    public GameObject guideRoot = new GameObject();

    public void Initialize(string file_name, LevelObjectMgr levelObjectMgr)
    {
        guideRoot = levelObjectMgr.CreateRoot("guideTriggerRoot", null);
        this.levelObjectMgr = levelObjectMgr;
        // The file name is looked up under LocalConfig/SubLevelData/; a null result leaves the
        // flock list empty.
        guideFlockDataInfor = CreateLevelObjectWithFile(file_name);
        if (guideFlockDataInfor != null)
        {
            // Only the first LevelFlockCount entries of Flock are copied into the list.
            for (int i = 0; i < guideFlockDataInfor.LevelFlockCount; i++)
            {
                guideFlockList.Add(guideFlockDataInfor.Flock[i]);
            }
        }
    }

    public static LevelDataInfo CreateLevelObjectWithFile(string FilePath)
    {
        string strPath = "LocalConfig/SubLevelData/" + FilePath;
        DataEdit editor = new DataEdit();
        return editor.Load<LevelDataInfo>(strPath);
    }

    public GameObject CreateFlockTrigger(int flockIndex, int guideStep,int guideSubStep = 1)
    {
        // flockIndex is 1-based here, so index 1 is the first flock, while GetLevelGuideFlock
        // indexes the same list from zero.
        LevelFlock flockInfo = guideFlockList[flockIndex - 1];
        return CreateGuideTriggerObject(flockInfo.Trigger,guideStep,guideSubStep);
    }

    public GameObject CreateGuideTriggerObject(LevelTrigger triggerInfo, int guideStep, int guideSubStep)
    {
        GameObject obj = levelObjectMgr.CreateGuideTriggerObject(triggerInfo.normalAttr.Position, triggerInfo.normalAttr.Rotate, triggerInfo.normalAttr.Scale, guideStep, guideSubStep);
        // Parenting under the root lets ClearDataCenter remove this trigger when it destroys the
        // root.
        if (guideRoot != null)
        {
            obj.transform.parent = guideRoot.transform;
        }
        return obj;
    }

    //检测是否有触发Collider单纯只展示的引导
    public void DectGuideFlockTrigge(GuideAttr attr)
    {
        string condition = attr.condition;
        if (null != condition && !condition.Equals(string.Empty))
        {
            string titile = "boxcollider_";
            if (condition.Contains(titile))
            {
                // Anything after the prefix must be a whole integer, or int.Parse throws.
                int tirdex = condition.IndexOf(titile);
                // The rest of the string after the prefix is the step, e.g. "boxcollider_3" gives 3.
                int step = int.Parse(condition.Substring(tirdex + titile.Length));
                CreateFlockTrigger(step, attr.guideStep, attr.guideSubStep);
            }
            // The finish string is parsed the same way, so one guide can spawn two triggers:
            // condition "boxcollider_2" with finish "boxcollider_5" spawns flocks 2 and 5.
            string triggerFinish = attr.triggerFinish;
            if (triggerFinish.Contains(titile))
            {
                if (triggerFinish.Contains("14"))
                {
                    int index = triggerFinish.IndexOf(titile);
                    int step = int.Parse(triggerFinish.Substring(index + titile.Length));
                    CreateFlockTrigger(step, attr.guideStep, attr.guideSubStep);
                }
                else
                {
                    int index = triggerFinish.IndexOf(titile);
                    int step = int.Parse(triggerFinish.Substring(index + titile.Length));
                    CreateFlockTrigger(step, attr.guideStep, attr.guideSubStep);
                }
            }
        }
    }

    public LevelFlock GetLevelGuideFlock(int guideStep)
    {
        return guideFlockList[guideStep];
    }

    public GameObject GetGuideRootGameObject()
    {
        // A destroyed GameObject tests false, so the root is rebuilt after ClearDataCenter has
        // destroyed it.
        if (!guideRoot)
        {
            guideRoot = levelObjectMgr.CreateRoot("guideTriggerRoot", null);
        }
        return guideRoot;
    }

    public void ClearDataCenter()
    {
        guideFlockDataInfor = null;
        guideFlockList.Clear();
        if (guideRoot != null)
        {
            // Destroying the root also destroys every trigger parented under it.
            GameObject.Destroy(guideRoot);
        }
    }
}
