/// <summary>
/// 回到大厅后进入的界面，作为 HallSys.GotoScene 的整数参数：0 为战斗模式选择（1 商店，2 仓库）。
/// </summary>
public static class EntranceType
{
    public const int EntranceBattle = 0;
}
