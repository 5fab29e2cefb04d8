/// <summary>
/// The player on this device and the agent it controls. ComponentPlayer sets it when the owned
/// hero is activated.
/// </summary>
public class Player
{
    public static Player LocalInstance { get; private set; }

    public Agent Owner { get; private set; }

    public static void SetLocal(Agent owner)
    {
        LocalInstance = owner != null ? new Player { Owner = owner } : null;
    }
}
