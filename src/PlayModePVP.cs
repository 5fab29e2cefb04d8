/// <summary>
/// PVP
/// </summary>
public class PlayModePVP : ModeBase
{
    /// <summary>
    /// Like the melee, gun king and weapon master modes, PVP registers no clearance or storage
    /// component.
    /// </summary>
    public override void RegisterComponents()
    {
        AddComponent(new PVPEnemyMgrComp());
        AddComponent(new PVPBattleComp			());	//玩家管理组件
        AddComponent(new CutSceneComp());      //cutscene组件
        AddComponent(new BattleStatisComp		());	//战斗统计收集组件
    }
}
