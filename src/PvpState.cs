/// <summary>
/// PVP 对局的统计节点。
/// </summary>
public enum PvpState
{
    Enter,
    Success,
    Failer,
}
