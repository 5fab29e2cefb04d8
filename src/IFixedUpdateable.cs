/// <summary>
/// 由 Client.FixedUpdate 驱动的服务
/// </summary>
public interface IFixedUpdateable
{
    void FixedUpdate();
}
