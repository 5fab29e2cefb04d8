/// <summary>
/// Weapon master play mode built from its own enemy manager, battle and achievement components.
/// </summary>
public class PlayWeaponMaster : ModeBase
{
    public override void RegisterComponents()
    {
        AddComponent(new MasterEnemyMgrComp     ());     // 怪物管理器
        AddComponent(new MasterBattleComp       ());     
        AddComponent(new MasterAchieveComp      ());
    }
}
