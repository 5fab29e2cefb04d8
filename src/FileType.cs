/// <summary>
/// SelectFile 支持的文件选择方式
/// </summary>
public enum FileType
{
    Audio,
    Model,
    Texture,
}
