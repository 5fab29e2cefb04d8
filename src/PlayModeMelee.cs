/// <summary>
/// Melee play mode built from a melee enemy manager and a melee battle component.
/// </summary>
public class PlayModeMelee : ModeBase
{
    public override void RegisterComponents()
    {
        AddComponent(new MeleeEnemyMgrComp     ());     // melee怪物管理器
        AddComponent(new MeleeBattleComp          ());         // Melee普攻
    }
}
