/// <summary>
/// Full-screen effect that a skill impact plays on the battle screen. A value is the index of the
/// effect in UIFullScreenEfx.efxs, as the skill graphs store it; None plays nothing.
/// </summary>
public enum UIEfxType
{
    None = -1,
}
