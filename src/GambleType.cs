/// <summary>
/// 转盘类型；本地转盘 1、2 的次数按数值存在 StorageGambleModel 里。
/// </summary>
public enum GambleType
{
    net1 = 0,
    active1 = 1,
    active2 = 2,
}
