/// <summary>
/// 生产玩法的工厂
/// </summary>
public abstract class PlayModeFactoryBase
{
	/// <summary>
	/// Each call returns a new ModeBase, so no mode instance is shared between levels.
	/// </summary>
	public abstract ModeBase CreatePlayMode();
}
