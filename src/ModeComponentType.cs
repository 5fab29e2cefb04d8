/// <summary>
/// 玩法组件的类型，ModeBase 按它查找组件。
/// </summary>
public enum ModeComponentType
{
    /// <summary>
    /// Values are implicit from 0, so inserting a member shifts all later ones. COMP_NONE is the
    /// default value.
    /// </summary>
    COMP_NONE,
    COMP_CLEARANCE,         //胜负判定
    COMP_CUTSCENE,
    COMP_THREESTAR,         //三星任务
    COMP_STORAGE,           //通关存储
    COMP_VICTORY,           //自定义胜利条件
    COMP_TARGET,            //关卡目标
    COMP_STATISTICS,        //战斗统计
    COMP_DROPITEM,
    COMP_ENDLESS,
    COMP_ENEMYMGR,
    COMP_BOSS,
    COMP_PVPBATTLE,
    COMP_MELEEBATTLE,
    COMP_MELEEMGR,
    COMP_MASTER_BATTLE,
    COMP_MASTER_ENEMY,
    COMP_TREASUREBATTLE,
    COMP_TREASUREENEMYMGR,
}
