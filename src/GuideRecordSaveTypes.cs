/// <summary>
/// 指引记录的类型，数值即 StorageGuideDataModel 的键（1 到 8 为 GuideRecordMgr 里固定的键），名字供指引配置按名查找。
/// </summary>
public enum GuideRecordSaveTypes
{
    GuideStep = 1,
    BuyGunTimes = 2,
    ChangeGunTimes = 3,
    RisingGunTimes = 4,
    StrenghtTimes = 5,
    ChangeClicpTimes = 6,
    MedicalKitTimes = 7,
    TriggerVehiclerTimes = 8,
    EquipMentTimes = 9,
    LotteryTimes = 10,
    RoleSkillTimes = 11,
}
