/// <summary>
/// 活动中心里一种活动的面板：显示一条活动数据、隐藏（保留以便再次显示）、关闭。
/// </summary>
public interface IActiveMode
{
    void Show(rallario.CSGetActiveInfoRes activeData);

    /// <summary>
    /// Hide keeps the panel so a later Show can reuse it. Close ends it.
    /// </summary>
    void Hide();

    void Close();
}
