/// <summary>
/// HallSys.GotoScene 的类型：回大厅后打开的界面。
/// </summary>
public static class GameSceneType
{
    public const int Hall = 0;
}
