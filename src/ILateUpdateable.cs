/// <summary>
/// 每帧由 Client.LateUpdate 驱动的服务
/// </summary>
public interface ILateUpdateable
{
    void LateUpdate();
}
