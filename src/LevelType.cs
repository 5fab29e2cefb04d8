/// <summary>
/// 关卡玩法（LevelAttr.levelType）。同一个数值也是 eLevelPlayMode、LevelMode 和 ModeRule 的键。
/// </summary>
public enum LevelType
{
    Level_Field_Type = 0,       //野外，没有玩法
    Level_Normal_Type = 1,      //剧情
    Level_Endless_Type = 2,     //无尽
    Level_Guard_Type = 3,       //护送
    Level_PVP_Type = 4,         //PVP排名战
    Level_Treasure_Type = 5,    //跑酷寻宝
    Level_Melee_type = 6,       //乱斗
    Level_Boss_type = 7,        //Boss战
    Level_GunKing_type = 8,     //枪王战
    Level_Weapon_Master = 9,    //武器大师
    /// <summary>
    /// Boss挑战关卡：与 Level_Boss_type 同一种关卡，按 BossChallengeConfig 取难度和掉落
    /// </summary>
    Level_Challenge_Type = Level_Boss_type,
}
