/// <summary>
/// 第一次失败面板上玩家的选择。
/// </summary>
public enum FirstFailType
{
    Revive,     //复活
    Exit,       //放弃
}
