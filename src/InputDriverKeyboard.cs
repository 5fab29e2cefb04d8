using UnityEngine;

/// <summary>
/// 键盘输入驱动
/// </summary>
public class InputDriverKeyboard
{
    /// <summary>
    /// OSX 俄文键盘上字母键的 KeyCode 不对，这时改用 World 键码的绑定表
    /// </summary>
    public static bool IsOSXRussianWrongKeyCodesKeyboard
    {
        get
        {
            return (Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor)
                && Application.systemLanguage == SystemLanguage.Russian;
        }
    }
}
