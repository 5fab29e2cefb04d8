/// <summary>
/// The AI of an opponent in the weapon-master mode.
/// </summary>
public class ComponentMaster : ComponentRobot
{
}
