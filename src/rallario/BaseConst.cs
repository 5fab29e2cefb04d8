/*
 * Defines the integer codes that client and server exchange through protobuf-net: result codes,
 * ranking kinds, event kinds, fight modes, a charging point, and a few more enums that reuse some
 * of those numbers. Each member's ProtoEnum Value equals its C# value, so the number in code and
 * the number on the wire are the same. Several enums give one value more than one name. A switch
 * over such an enum may use only one of those names per value, because C# rejects two case labels
 * with the same constant.
 */
using ProtoBuf;

namespace rallario
{
    /// <summary>
    /// Success is exactly 0. Failures lie on both sides of it: -1 for a system error and 1 to 12
    /// for specific refusals. So a caller must compare against EnmOK rather than test the sign.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"RetCode")]
    public enum RetCode
    {   
        [global::ProtoBuf.ProtoEnum(Name = @"EnmSysError", Value = -1)]
        EnmSysError = -1,
            
        [global::ProtoBuf.ProtoEnum(Name = @"EnmOK", Value = 0)]
        EnmOK = 0,
            
        [global::ProtoBuf.ProtoEnum(Name = @"EnmParmError", Value = 1)]
        EnmParmError = 1,
            
        [global::ProtoBuf.ProtoEnum(Name = @"EnmSysBusy", Value = 2)]
        EnmSysBusy = 2,

        [global::ProtoBuf.ProtoEnum(Name = @"EnmSensitiveWord", Value = 3)]
        EnmSensitiveWord = 3,
            
        [global::ProtoBuf.ProtoEnum(Name = @"EnmScoreAbnormal", Value = 4)]
        EnmScoreAbnormal = 4,
        
        [global::ProtoBuf.ProtoEnum(Name = @"EnmRepeatGet", Value = 5)]
        EnmRepeatGet = 5,
            
        [global::ProtoBuf.ProtoEnum(Name = @"EnmHonorNotEnough", Value = 6)]
        EnmHonorNotEnough = 6,
            
        [global::ProtoBuf.ProtoEnum(Name = @"EnmAwardMax", Value = 7)]
        EnmAwardMax = 7,
            
        [global::ProtoBuf.ProtoEnum(Name = @"EnmConditionFaild", Value = 8)]
        EnmConditionFaild = 8,
        
        [global::ProtoBuf.ProtoEnum(Name = @"EnmActiveEnd", Value = 9)]
        EnmActiveEnd = 9,
            
        [global::ProtoBuf.ProtoEnum(Name = @"EnmUnregistered", Value = 10)]
        EnmUnregistered = 10,
        
        [global::ProtoBuf.ProtoEnum(Name = @"EnmNovicePackageMax", Value = 11)]
        EnmNovicePackageMax = 11,
            
        [global::ProtoBuf.ProtoEnum(Name = @"EnmNotParticipateIn", Value = 12)]
        EnmNotParticipateIn = 12
    }

    /// <summary>
    /// 0 is the C# default of this type, so a field that was never assigned reads as EnmRankInit
    /// rather than as a real ranking. The real kinds run from 1 to 6.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"EnmRankType")]
    public enum EnmRankType
    {
        [global::ProtoBuf.ProtoEnum(Name = @"EnmRankInit", Value = 0)]
        EnmRankInit = 0,
            
        [global::ProtoBuf.ProtoEnum(Name = @"EnmRankPvp", Value = 1)]
        EnmRankPvp = 1,

        [global::ProtoBuf.ProtoEnum(Name = @"EnmRankEndless", Value = 2)]
        EnmRankEndless = 2,
        
        [global::ProtoBuf.ProtoEnum(Name = @"EnmRankScuffle", Value = 3)]
        EnmRankScuffle = 3,

        [global::ProtoBuf.ProtoEnum(Name = @"EnmRankCoolSummer", Value = 4)]
        EnmRankCoolSummer = 4,
        
        [global::ProtoBuf.ProtoEnum(Name = @"EnmRankTimedChallengeHeadshot", Value = 5)]
        EnmRankTimedChallengeHeadshot = 5,
        
        [global::ProtoBuf.ProtoEnum(Name = @"EnmRankTimedChallengeKill", Value = 6)]
        EnmRankTimedChallengeKill = 6,
            
        /// <summary>
        /// EnmRankMax names no ranking. It is one past the last real kind (7 against 6), so a loop
        /// over the kinds can run from 1 while the value is below it.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"EnmRankMax", Value = 7)]
        EnmRankMax = 7,

        /// <summary>
        /// Other names of real kinds, so they share their wire values: the event ranking is the
        /// cool-summer one, and the historic best points are the PVP ranking.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"EnmRankTypeActive", Value = 4)]
        EnmRankTypeActive = 4,

        /// <summary>
        /// Value 1 now has two names. Enum.ToString or Enum.GetName on EnmRankPvp may therefore
        /// return either name, so logs and lookups by name should not depend on which one comes
        /// back.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"HISTORYMAXPOINT", Value = 1)]
        HISTORYMAXPOINT = 1
    }

    /// <summary>
    /// Event kinds start from 0 as the unset default and are not a dense range. An array sized by
    /// EnmActiveTypeMax has a slot for 5 that no member names.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"EnmActiveType")]
    public enum EnmActiveType
    {
        [global::ProtoBuf.ProtoEnum(Name = @"EnmActiveInit", Value = 0)]
        EnmActiveInit = 0,
            
        [global::ProtoBuf.ProtoEnum(Name = @"EnmActiveCollect", Value = 1)]
        EnmActiveCollect = 1,
        
        [global::ProtoBuf.ProtoEnum(Name = @"EnmActivePvpRank", Value = 2)]
        EnmActivePvpRank = 2,
            
        [global::ProtoBuf.ProtoEnum(Name = @"EnmActivePackage", Value = 3)]
        EnmActivePackage = 3,
            
        [global::ProtoBuf.ProtoEnum(Name = @"EnmOnlineReward", Value = 4)]
        EnmOnlineReward = 4,
        
        /// <summary>
        /// The numbering jumps from EnmOnlineReward at 4 straight to EnmSign at 6; no member has
        /// the value 5.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"EnmSign", Value = 6)]
        EnmSign = 6,
            
        [global::ProtoBuf.ProtoEnum(Name = @"EnmTreasure", Value = 7)]
        EnmTreasure = 7,

        [global::ProtoBuf.ProtoEnum(Name = @"EnmGunLuckDraw", Value = 8)]
        EnmGunLuckDraw = 8,
        
        [global::ProtoBuf.ProtoEnum(Name = @"EnmActiveScuffle", Value = 9)]
        EnmActiveScuffle = 9,
        
        [global::ProtoBuf.ProtoEnum(Name = @"EnmDraw", Value = 10)]
        EnmDraw = 10,
            
        [global::ProtoBuf.ProtoEnum(Name = @"EnmCheckin", Value = 11)]
        EnmCheckin = 11,
        
        [global::ProtoBuf.ProtoEnum(Name = @"EnmDuanWuCollect", Value = 12)]
        EnmDuanWuCollect = 12,
        
        [global::ProtoBuf.ProtoEnum(Name = @"EnmActiveInvestment", Value = 13)]
        EnmActiveInvestment = 13,

        [global::ProtoBuf.ProtoEnum(Name = @"EnmActiveTypeRecharge", Value = 14)]
        EnmActiveTypeRecharge = 14,
        
        /// <summary>
        /// EnmActiveTypePvpRank (15) and EnmActivePvpRank (2) are different values, so the two
        /// names cannot be swapped for each other.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"EnmActiveTypePvpRank", Value = 15)]
        EnmActiveTypePvpRank = 15,
        
        [global::ProtoBuf.ProtoEnum(Name = @"EnmActiveTypeCoolSummer", Value = 16)]
        EnmActiveTypeCoolSummer = 16,
        
        [global::ProtoBuf.ProtoEnum(Name = @"EnmActiveTypeTimedChallengeHeadshot", Value = 17)]
        EnmActiveTypeTimedChallengeHeadshot = 17,
        
        [global::ProtoBuf.ProtoEnum(Name = @"EnmActiveTypeTimedChallengeKill", Value = 18)]
        EnmActiveTypeTimedChallengeKill = 18,

        [global::ProtoBuf.ProtoEnum(Name = @"EnmActiveFirstRecharge", Value = 19)]
        EnmActiveFirstRecharge = 19,

        [global::ProtoBuf.ProtoEnum(Name = @"EnmActiveConsume", Value = 20)]
        EnmActiveConsume = 20,

        [global::ProtoBuf.ProtoEnum(Name = @"EnmActiveLevelRank", Value = 21)]
        EnmActiveLevelRank = 21,
            
        /// <summary>
        /// EnmActiveTypeMax is one past the last real kind: 22 against EnmActiveLevelRank at 21.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"EnmActiveTypeMax", Value = 22)]
        EnmActiveTypeMax = 22,

        /// <summary>
        /// Other names of the kinds above, sharing their wire values.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"EnmActiveCollection", Value = 1)]
        EnmActiveCollection = 1,

        [global::ProtoBuf.ProtoEnum(Name = @"TFreeCollectActive", Value = 1)]
        TFreeCollectActive = 1,

        [global::ProtoBuf.ProtoEnum(Name = @"TOnlineRewardsActive", Value = 4)]
        TOnlineRewardsActive = 4,

        [global::ProtoBuf.ProtoEnum(Name = @"EnmActiveTreasure", Value = 7)]
        EnmActiveTreasure = 7,

        /// <summary>
        /// EnmTreasure, EnmActiveTreasure and TFireTreasureActive are all 7, so they are three
        /// names for a single value.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"TFireTreasureActive", Value = 7)]
        TFireTreasureActive = 7,

        [global::ProtoBuf.ProtoEnum(Name = @"EnmActiveCheckin", Value = 11)]
        EnmActiveCheckin = 11,

        /// <summary>
        /// EnmActiveTimedChallenge equals the headshot challenge at 17, and EnmActiveType_Kill
        /// below equals the kill challenge at 18. Neither is a separate kind.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"EnmActiveTimedChallenge", Value = 17)]
        EnmActiveTimedChallenge = 17,

        [global::ProtoBuf.ProtoEnum(Name = @"EnmActiveType_Kill", Value = 18)]
        EnmActiveType_Kill = 18
    }

    /// <summary>
    /// 0 is the unset default. EnmScufflePvp is 2 here, while the scuffle ranking in EnmRankType is
    /// 3, so a fight mode value cannot stand in for a ranking value.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"EnmPvpType")]
    public enum EnmPvpType
    {
        [global::ProtoBuf.ProtoEnum(Name = @"EnmPvpTypeInit", Value = 0)]
        EnmPvpTypeInit = 0,
            
        [global::ProtoBuf.ProtoEnum(Name = @"EnmPvp", Value = 1)]
        EnmPvp = 1,
        
        [global::ProtoBuf.ProtoEnum(Name = @"EnmScufflePvp", Value = 2)]
        EnmScufflePvp = 2,
        
        [global::ProtoBuf.ProtoEnum(Name = @"EnmDoubletap", Value = 3)]
        EnmDoubletap = 3
    }

    /// <summary>
    /// Only value 1 is named. A default-initialised field of this type holds 0, which is not a
    /// member.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"ChargingPointID")]
    public enum ChargingPointID
    {
        [global::ProtoBuf.ProtoEnum(Name = @"EnmChargingPointIDMigu", Value = 1)]
        EnmChargingPointIDMigu = 1
    }

    /// <summary>
    /// Older names of the result, ranking, event and price kinds above, with the same values: 0 is
    /// success, RandPvp and RandW3 are EnmRankPvp and EnmRankScuffle, the two event kinds are
    /// EnmActivePvpRank and EnmDraw, and RMB is the price unit of goods bought with money.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"EnmStatusCode")]
    public enum EnmStatusCode
    {
        [global::ProtoBuf.ProtoEnum(Name = @"SUCCESS", Value = 0)]
        SUCCESS = 0
    }

    /// <summary>
    /// RankType is a distinct enum type from EnmRankType. Even where the numbers match, comparing
    /// the two needs a cast through int.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"RankType")]
    public enum RankType
    {
        [global::ProtoBuf.ProtoEnum(Name = @"RandPvp", Value = 1)]
        RandPvp = 1,

        [global::ProtoBuf.ProtoEnum(Name = @"RandW3", Value = 3)]
        RandW3 = 3
    }

    [global::ProtoBuf.ProtoContract(Name = @"ACTIVE_TYPE")]
    public enum ACTIVE_TYPE
    {
        [global::ProtoBuf.ProtoEnum(Name = @"ACTIVE_TYPE_PVPSERVICERANK", Value = 2)]
        ACTIVE_TYPE_PVPSERVICERANK = 2,

        [global::ProtoBuf.ProtoEnum(Name = @"ACTIVE_TYPE_GAMBLE", Value = 10)]
        ACTIVE_TYPE_GAMBLE = 10
    }

    /// <summary>
    /// A cast from any int gives an EPayType even when the number is unnamed. Enum.IsDefined is
    /// needed to tell 8 apart from other values.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"EPayType")]
    public enum EPayType
    {
        [global::ProtoBuf.ProtoEnum(Name = @"RMB", Value = 8)]
        RMB = 8
    }
}
