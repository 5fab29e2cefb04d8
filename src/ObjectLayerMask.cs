/// <summary>
/// 常用的层掩码
/// </summary>
public class ObjectLayerMask
{
    /// <summary>
    /// 场景碰撞：落地、支点检测
    /// </summary>
    public const int PhysicsScene = 1 << ObjectLayer.Scene;
    /// <summary>
    /// 视线遮挡检测，只有场景会挡住视线
    /// </summary>
    public const int CheckLostMask = 1 << ObjectLayer.Scene;
    /// <summary>
    /// 主光照亮除 UI 以外的所有层
    /// </summary>
    public const int SunLightMask = ~(1 << ObjectLayer.UI);
}
