/// <summary>
/// 有特殊处理的关卡（与 SceneMgr.GetCurLevelId 比较）
/// </summary>
public enum SceneELType
{
    /// <summary>
    /// 堡垒关卡，场景模型保留自己的阴影设置
    /// </summary>
    StrongHold = 130101,
}
