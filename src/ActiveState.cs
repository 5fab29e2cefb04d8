/// <summary>
/// CSGetActiveInfoRes.state：2 为进行中。
/// </summary>
public enum ActiveState
{
    Running = 2,
}
