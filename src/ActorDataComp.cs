/// <summary>
/// Data of something the player owns and the bag lists: a role, a gun, an item.
/// </summary>
public class ActorDataComp
{
}
