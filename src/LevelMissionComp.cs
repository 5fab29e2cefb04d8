/*
 * Builds up to three mission conditions from the level's mission slots, skipping any slot whose id
 * is zero or less. The conditions' Init, Update and UnInit are driven from this component's own
 * lifecycle. GetMissionComplete lets other components ask whether a mission's counter has reached
 * its goal.
 */
using UnityEngine;
using System.Collections.Generic;


public class LevelMissionComp : ModeCompBase
{
    List<LevelMissionCondition> missionList;
    public LevelMissionComp()
    { 

    }

    public override void Initialize()
    {
        base.Initialize();
        m_type = ModeComponentType.COMP_THREESTAR;

        LevelAttr curLevelAttr = LevelSys.Instance.GetCurLevelAttr();
        missionList = new List<LevelMissionCondition>();
        if(curLevelAttr.mission1>0)
        {
            LevelMissionCondition condition = new LevelMissionCondition(curLevelAttr.mission1, curLevelAttr.mission1Parm);
            missionList.Add(condition);
        }
        if(curLevelAttr.mission2 > 0)
        {
            LevelMissionCondition condition = new LevelMissionCondition(curLevelAttr.mission2, curLevelAttr.mission2Parm);
            missionList.Add(condition);
        }
        if(curLevelAttr.mission3 > 0)
        {
            LevelMissionCondition condition = new LevelMissionCondition(curLevelAttr.mission3, curLevelAttr.mission3Parm);
            missionList.Add(condition);
        }

        for (int i = 0; i < missionList.Count; i++)
        {
            missionList[i].Init();
        }
    }

    public override void Uninitialize()
    {
        base.Uninitialize();
        for (int i = 0; i < missionList.Count; i++)
        {
            missionList[i].UnInit();
        }
    }

    public override void Update()
    {
        base.Update();
        for (int i = 0; i < missionList.Count; i++)
        {
            missionList[i].Update();
        }
    }

    /// <summary>
    /// Checks the first condition whose id matches. It is complete once number reaches
    /// finishNumber, for example 3 of 3. Ids that match no condition, including unset slots, return
    /// false.
    /// </summary>
    public bool GetMissionComplete(int missionID)
    {
        for (int i = 0; i < missionList.Count; i++)
        {
            if ((int)missionList[i].conditionID == missionID)
            {
                return missionList[i].number >= missionList[i].finishNumber;
            }
        }
        return false;
    }

}
