/// <summary>
/// Switches the agent to the weapon with this id.
/// </summary>
public class AgentActionWeaponChange : AgentAction
{
    public int weaponID;

    public AgentActionWeaponChange() : base(AgentActionFactory.Type.WeaponChange)
    {
    }

    public override void Reset()
    {
        base.Reset();
        weaponID = 0;
    }
}
