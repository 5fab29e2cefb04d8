/// <summary>
/// Holds global input settings: a Y-axis invert flag and a sensitivity multiplier that starts at 1.
/// </summary>
public static class OptionSettings
{
	public static bool invertYAxis;

	public static float sensitivity = 1f;
}
