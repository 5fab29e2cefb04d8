/*
 * Victory component for normal levels: Initialize reads the current level ID and builds a
 * VictoryCondition from that level's condition type and two parameters. Update polls the condition
 * each tick. When the condition reports matched, SetSuccess broadcasts MSG_BATTLE_VICTORY and
 * drops the condition.
 */
using System.Collections.Generic;

public class CustomVictoryComp : ModeCompBase
{
    public CustomVictoryComp()
    {

    }

    public override void Initialize()
    {
        m_type = ModeComponentType.COMP_VICTORY;
        int nLevelID = LevelSys.Instance.GetCurLevelID();
        SetCurLevelID(nLevelID);
    }

    public override void Uninitialize()
    {

    }

    public VictoryCondition GetCurCondition()
    {
        return curCondition;
    }

    public override void Update()
    {
        if (curCondition != null)
        {
            curCondition.CheckConditionMatched();

            if (curCondition.IsMatched)
            {
                SetSuccess();
            }
        }
    }

    public void SetSuccess()
    {
        Messenger.Broadcast<LevelType, int>("MSG_BATTLE_VICTORY", LevelType.Level_Normal_Type, curLevelID);
        curCondition.Uninit();
        // Clearing the field is what stops Update from broadcasting victory again on the next
        // tick; after this, Update does nothing.
        curCondition = null;
    }

    void SetCurLevelID(int levelID)
    {
        curLevelID = levelID;
        InitCurrentLevel();
    }

    void InitCurrentLevel()
    {
        LevelAttr levelAttr = DataCenter.Instance.LevelAttrDB[curLevelID];
        // Both parameters are added in order whether or not they are empty; VictoryCondition
        // decides how to read them for the given condition type.
        List<string> param = new List<string>();
        param.Add(levelAttr.victoryParm1);
        param.Add(levelAttr.victoryParm2);
        curCondition = new VictoryCondition(levelAttr.victoryCondition, param);
        curCondition.Init();
    }

    int curLevelID;
    /// <summary>
    /// 当前关卡胜利条件
    /// </summary>
    VictoryCondition curCondition;
}
