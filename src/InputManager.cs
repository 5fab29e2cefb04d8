/// <summary>
/// 输入管理。Client 每帧在服务之前调用 Update。
/// 触屏和点击由 NGUI 的 UICamera 分发给摇杆和按钮，游戏代码不轮询输入，所以这里每帧没有要做的事。
/// </summary>
public class InputManager
{
    public void Update()
    {
    }

    public void Dispose()
    {
    }
}
