/// <summary>
/// 第一次失败面板上玩家的选择，即 MessageBox 回调的按钮序号。
/// </summary>
public static class FirstFailType
{
    public const int Exit = 0;      //放弃
    public const int Revive = 1;    //复活
}
