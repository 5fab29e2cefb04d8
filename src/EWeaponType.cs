/// <summary>
/// 武器大类（WeaponConfig.weaponType），与关卡锁枪的槽位一致。
/// </summary>
public enum EWeaponType
{
    /// <summary>
    /// Numbering starts at 1, so default(EWeaponType) is 0, which names no member.
    /// </summary>
    Regular = 1,    //常规
    Gravity = 2,    //重力
    Experiment = 3, //实验
    Sniper = 4,     //狙击
}
