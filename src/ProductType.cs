/// <summary>
/// 道具类型（Items.type）。
/// </summary>
public enum ProductType
{
    TYPE_FASHION = 2,
    TYPE_SCORE = 4,
}
