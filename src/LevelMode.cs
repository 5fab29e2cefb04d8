/// <summary>
/// 大厅按上一关的玩法（LevelAttr.levelType）决定回到哪个界面，数值与 LevelType 相同。
/// </summary>
public enum LevelMode
{
    Story = 1,
    Endless = 2,
    PVP = 4,
    RoleArena = 5,      //跑酷寻宝
    FreeChallenge = 6,  //乱斗
    BossChallenge = 7,
    Master = 9,
}
