/// <summary>
/// 摇杆类型
/// </summary>
public enum ERockerType
{
    /// <summary>
    /// 底盘跟随按下的位置
    /// </summary>
    Free,
    /// <summary>
    /// 底盘固定，中心从按下的位置开始
    /// </summary>
    Semi_free,
    /// <summary>
    /// 底盘固定，中心从零开始且不被限制在半径内
    /// </summary>
    Semi_free_Zero,
}
