/// <summary>
/// GunKing
/// </summary>
public class PlayModeGunKing : ModeBase
{
    /// <summary>
    /// GunKing reuses the melee enemy manager and swaps in its own battle component.
    /// </summary>
    public override void RegisterComponents()
    {
        AddComponent(new MeleeEnemyMgrComp());     // melee怪物管理器
        AddComponent(new GunKingBattleComp());         // 枪王战
    }
}
