/// <summary>
/// The AI of a bot in the free-for-all melee mode.
/// </summary>
public class ComponentRobotMelee : ComponentRobot
{
}
