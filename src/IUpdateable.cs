/// <summary>
/// 每帧由 Client.Update 驱动的服务
/// </summary>
public interface IUpdateable
{
    void Update();
}
