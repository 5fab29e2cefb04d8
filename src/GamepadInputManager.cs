/// <summary>
/// 手柄/键盘绑定。Client 在 Awake 里 Create，绑定取自 GamepadDefaultMappings 的键盘配置。
/// </summary>
public class GamepadInputManager
{
    public static GamepadInputManager Instance { get; private set; }

    public JoyInput[] Inputs { get; private set; }

    public static void Create()
    {
        if (Instance == null)
        {
            Instance = new GamepadInputManager();
            Instance.Inputs = new GamepadDefaultMappings().GetConfig("Keyboard");
        }
    }
}
