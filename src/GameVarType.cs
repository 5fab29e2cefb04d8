/// <summary>
/// 任务完成条件（MissionConfig.missionComplete）。枚举名同时是 GameVar 里进度计数的键。
/// </summary>
public enum GameVarType
{
    OneListen = 1,
    MainGunKing = 13,
}
