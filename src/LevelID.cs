/// <summary>
/// 代码里直接用到的关卡ID（LevelAttr.id）。
/// </summary>
public static class LevelID
{
    /// <summary>
    /// 通关后才弹出签到
    /// </summary>
    public const int normal110204 = 110204;
    /// <summary>
    /// 主界面直接进入的困难关卡
    /// </summary>
    public const int normalL210301 = 210301;
}
