/// <summary>
/// 战斗界面按武器大类（WeaponConfig.weaponType）切换开火按钮。
/// </summary>
public enum WEAPON_TYPE
{
    /// <summary>
    /// Numbering starts at 1 and must equal the weaponType numbers in WeaponConfig.
    /// </summary>
    TYPE_NORMAL = 1,
    TYPE_BOMB = 2,
    TYPE_LASER = 3,
    TYPE_SNIPER = 4,
}
