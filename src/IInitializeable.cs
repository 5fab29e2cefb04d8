/// <summary>
/// 服务初始化接口。Client 按排好的顺序调用 Initialize，退出时倒序调用 UnInitialize。
/// </summary>
public interface IInitializeable
{
    void Initialize();
    void UnInitialize();
}
