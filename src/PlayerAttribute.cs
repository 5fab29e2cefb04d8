/// <summary>
/// 玩家数据（PlayerDataComp）里按键读写的属性。
/// </summary>
public enum PlayerAttribute
{
    RoleID,
}
