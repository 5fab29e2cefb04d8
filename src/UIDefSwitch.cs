/// <summary>
/// Switch of the battle screen, which the screen also sets from code when auto-fire changes
/// elsewhere.
/// </summary>
public class UIDefSwitch : UISwitch
{
    /// <summary>
    /// Shows the state without calling the SetState callback.
    /// </summary>
    public void SetOnOff(bool state)
    {
        Show(state);
    }
}
