/// <summary>
/// 摇杆状态。按下为 Begin（Start 是同一个状态），拖动一次为 HoldOnce，持续按住每帧为 Holding，松开为 End。
/// </summary>
public enum ERockerState
{
    Begin,
    HoldOnce,
    Holding,
    End,
    Start = Begin,
}
