/// <summary>
/// Kind of a toast tip.
/// </summary>
public enum TipType
{
    TP_WARING,
}
