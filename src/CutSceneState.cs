/// <summary>
/// 关卡过场动画的播放记录（CutSceneRecordMgr）。没有记录即 NEEDPLAY。
/// </summary>
public enum CutSceneState
{
    NEEDPLAY = 0,
    PLAYED = 1,
}
