/// <summary>
/// Holds the UI root path prefix used by the guide code.
/// </summary>
public class GuideDefine
{
    public const string GUIDEUI_ROOT_PATH = "Client/UI Root/";

}
