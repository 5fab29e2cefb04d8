/// <summary>
/// 收集兑换条目的按钮状态，与 StorageLevelRewardActionModel.MissionState 同值。
/// </summary>
public enum GetState
{
    BtnNomal = 0,
    BtnCanGet = 1,
    BtnGot = 2,
}
