/// <summary>
/// 活动中心请求的 action_type；其它调用处也以 2 请求首页列表。
/// </summary>
public enum ActionCenterType
{
    Index = 2,
}
