/// <summary>
/// 手柄轴，NONE 表示该槽位不绑定轴
/// </summary>
public enum JoystickAxis
{
    NONE,
}
