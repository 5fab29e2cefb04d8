/// <summary>
/// 获得枪械的途径，统计时上报其名字。
/// </summary>
public enum ObtainType
{
    None,
    RMB,
    DebrisCompound,
}
