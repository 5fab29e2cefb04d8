/// <summary>
/// 物体层（与工程的 Layer 设置一致）
/// </summary>
public class ObjectLayer
{
    public const int IgnoreRayCast = 2;
    public const int UI = 5;
    /// <summary>
    /// 场景模型和碰撞
    /// </summary>
    public const int Scene = 8;
    /// <summary>
    /// 任务触发器
    /// </summary>
    public const int MissionTrigger = 9;
}
