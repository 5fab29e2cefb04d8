/*
 * Numbers each message kind that client and server exchange. Every request is odd and its response
 * is the next even value, starting just above CS_MIN_CMD at 1000. A handler can find the response
 * code for a request by adding 1: CS_MATCH_REQ 1009 gives CS_MATCH_RES 1010. It can also tell a
 * request from a response by the low bit. The ProtoEnum Value of each member equals its C# value,
 * so protobuf-net writes the same number the code uses.
 */
using ProtoBuf;

namespace rallario
{
    /// <summary>
    /// No member has the value 0, so default(CSCmdType) is unnamed. There is also no upper-bound
    /// member: a range check has CS_MIN_CMD as its floor, and the highest named value is
    /// CS_GET_CHARGING_POINT_RES at 1078.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"CSCmdType")]
    public enum CSCmdType
    {
        /// <summary>
        /// CS_MIN_CMD is even but is not a response; the request/response pairing starts at 1001.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"CS_MIN_CMD", Value = 1000)]
        CS_MIN_CMD = 1000,
        
        /// <summary>
        /// This is the first pair, request 1001 and response 1002. Every pair below keeps this
        /// shape: REQ is odd and RES is REQ + 1.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"CS_RAND_NAME_REQ", Value = 1001)]
        CS_RAND_NAME_REQ = 1001,
            
        [global::ProtoBuf.ProtoEnum(Name = @"CS_RAND_NAME_RES", Value = 1002)]
        CS_RAND_NAME_RES = 1002,
        
        [global::ProtoBuf.ProtoEnum(Name = @"CS_CREATE_ROLE_REQ", Value = 1003)]
        CS_CREATE_ROLE_REQ = 1003,
            
        [global::ProtoBuf.ProtoEnum(Name = @"CS_CREATE_ROLE_RES", Value = 1004)]
        CS_CREATE_ROLE_RES = 1004,
        
        [global::ProtoBuf.ProtoEnum(Name = @"CS_UPLOAD_SCORE_REQ", Value = 1005)]
        CS_UPLOAD_SCORE_REQ = 1005,
            
        [global::ProtoBuf.ProtoEnum(Name = @"CS_UPLOAD_SCORE_RES", Value = 1006)]
        CS_UPLOAD_SCORE_RES = 1006,
        
        [global::ProtoBuf.ProtoEnum(Name = @"CS_QUERY_RANK_REQ", Value = 1007)]
        CS_QUERY_RANK_REQ = 1007,
            
        [global::ProtoBuf.ProtoEnum(Name = @"CS_QUERY_RANK_RES", Value = 1008)]
        CS_QUERY_RANK_RES = 1008,
        
        [global::ProtoBuf.ProtoEnum(Name = @"CS_MATCH_REQ", Value = 1009)]
        CS_MATCH_REQ = 1009,
            
        [global::ProtoBuf.ProtoEnum(Name = @"CS_MATCH_RES", Value = 1010)]
        CS_MATCH_RES = 1010,
        
        [global::ProtoBuf.ProtoEnum(Name = @"CS_ENTER_FIGHT_REQ", Value = 1011)]
        CS_ENTER_FIGHT_REQ = 1011,
            
        [global::ProtoBuf.ProtoEnum(Name = @"CS_ENTER_FIGHT_RES", Value = 1012)]
        CS_ENTER_FIGHT_RES = 1012,
        
        [global::ProtoBuf.ProtoEnum(Name = @"CS_END_FIGHT_REQ", Value = 1013)]
        CS_END_FIGHT_REQ = 1013,
            
        [global::ProtoBuf.ProtoEnum(Name = @"CS_END_FIGHT_RES", Value = 1014)]
        CS_END_FIGHT_RES = 1014,
        
        /// <summary>
        /// GET_SERVER_TIME and UPLOAD_ROLE have no CS_ prefix but follow the same odd/even pairing,
        /// at 1015/1016 and 1017/1018.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"GET_SERVER_TIME_REQ", Value = 1015)]
        GET_SERVER_TIME_REQ = 1015,
            
        [global::ProtoBuf.ProtoEnum(Name = @"GET_SERVER_TIME_RES", Value = 1016)]
        GET_SERVER_TIME_RES = 1016,
        
        [global::ProtoBuf.ProtoEnum(Name = @"UPLOAD_ROLE_REQ", Value = 1017)]
        UPLOAD_ROLE_REQ = 1017,
            
        [global::ProtoBuf.ProtoEnum(Name = @"UPLOAD_ROLE_RES", Value = 1018)]
        UPLOAD_ROLE_RES = 1018,
        
        [global::ProtoBuf.ProtoEnum(Name = @"CS_GET_PLAYER_DATA_REQ", Value = 1019)]
        CS_GET_PLAYER_DATA_REQ = 1019,
            
        [global::ProtoBuf.ProtoEnum(Name = @"CS_GET_PLAYER_DATA_RES", Value = 1020)]
        CS_GET_PLAYER_DATA_RES = 1020,
        
        [global::ProtoBuf.ProtoEnum(Name = @"CS_GET_SCORE_REWARD_REQ", Value = 1021)]
        CS_GET_SCORE_REWARD_REQ = 1021,
            
        [global::ProtoBuf.ProtoEnum(Name = @"CS_GET_SCORE_REWARD_RES", Value = 1022)]
        CS_GET_SCORE_REWARD_RES = 1022,
        
        [global::ProtoBuf.ProtoEnum(Name = @"CS_BUY_GOODS_REQ", Value = 1023)]
        CS_BUY_GOODS_REQ = 1023,
            
        [global::ProtoBuf.ProtoEnum(Name = @"CS_BUY_GOODS_RES", Value = 1024)]
        CS_BUY_GOODS_RES = 1024,

        [global::ProtoBuf.ProtoEnum(Name = @"CS_QUERY_SHOP_REQ", Value = 1025)]
        CS_QUERY_SHOP_REQ = 1025,
            
        [global::ProtoBuf.ProtoEnum(Name = @"CS_QUERY_SHOP_RES", Value = 1026)]
        CS_QUERY_SHOP_RES = 1026,
        
        [global::ProtoBuf.ProtoEnum(Name = @"CS_QUERY_REWARD_STATE_REQ", Value = 1027)]
        CS_QUERY_REWARD_STATE_REQ = 1027,
            
        [global::ProtoBuf.ProtoEnum(Name = @"CS_QUERY_REWARD_STATE_RES", Value = 1028)]
        CS_QUERY_REWARD_STATE_RES = 1028,
        
        [global::ProtoBuf.ProtoEnum(Name = @"CS_GET_NOTICE_REQ", Value = 1029)]
        CS_GET_NOTICE_REQ = 1029,
            
        [global::ProtoBuf.ProtoEnum(Name = @"CS_GET_NOTICE_RES", Value = 1030)]
        CS_GET_NOTICE_RES = 1030,
        
        [global::ProtoBuf.ProtoEnum(Name = @"CS_GET_ACTIVEINFO_REQ", Value = 1031)]
        CS_GET_ACTIVEINFO_REQ = 1031,
            
        [global::ProtoBuf.ProtoEnum(Name = @"CS_GET_ACTIVEINFO_RES", Value = 1032)]
        CS_GET_ACTIVEINFO_RES = 1032,
        
        [global::ProtoBuf.ProtoEnum(Name = @"CS_UPLOAD_USER_PHONE_REQ", Value = 1033)]
        CS_UPLOAD_USER_PHONE_REQ = 1033,
            
        [global::ProtoBuf.ProtoEnum(Name = @"CS_UPLOAD_USER_PHONE_RES", Value = 1034)]
        CS_UPLOAD_USER_PHONE_RES = 1034,
        
        [global::ProtoBuf.ProtoEnum(Name = @"CS_GET_ACTIVE_REWARD_REQ", Value = 1035)]
        CS_GET_ACTIVE_REWARD_REQ = 1035,
            
        [global::ProtoBuf.ProtoEnum(Name = @"CS_GET_ACTIVE_REWARD_RES", Value = 1036)]
        CS_GET_ACTIVE_REWARD_RES = 1036,
        
        [global::ProtoBuf.ProtoEnum(Name = @"CS_PACKAGE_LUCK_DRAW_REQ", Value = 1037)]
        CS_PACKAGE_LUCK_DRAW_REQ = 1037,
            
        [global::ProtoBuf.ProtoEnum(Name = @"CS_PACKAGE_LUCK_DRAW_RES", Value = 1038)]
        CS_PACKAGE_LUCK_DRAW_RES = 1038,
        
        [global::ProtoBuf.ProtoEnum(Name = @"CS_GET_ACTIVE_CENTER_REQ", Value = 1039)]
        CS_GET_ACTIVE_CENTER_REQ = 1039,
            
        [global::ProtoBuf.ProtoEnum(Name = @"CS_GET_ACTIVE_CENTER_RES", Value = 1040)]
        CS_GET_ACTIVE_CENTER_RES = 1040,
        
        [global::ProtoBuf.ProtoEnum(Name = @"CS_EXCHANGE_AWARD_REQ", Value = 1041)]
        CS_EXCHANGE_AWARD_REQ = 1041,
        
        [global::ProtoBuf.ProtoEnum(Name = @"CS_EXCHANGE_AWARD_RES", Value = 1042)]
        CS_EXCHANGE_AWARD_RES = 1042,
        
        /// <summary>
        /// SEVER in these names is kept as spelled. The values 1043 to 1046 are two pairs: getting
        /// the package at 1043/1044 and opening it at 1045/1046.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"CS_GET_SEVER_PACKAGE_REQ", Value = 1043)]
        CS_GET_SEVER_PACKAGE_REQ = 1043,
            
        [global::ProtoBuf.ProtoEnum(Name = @"CS_GET_SEVER_PACKAGE_RES", Value = 1044)]
        CS_GET_SEVER_PACKAGE_RES = 1044,
        
        [global::ProtoBuf.ProtoEnum(Name = @"CS_OPEN_SEVER_PACKAGE_REQ", Value = 1045)]
        CS_OPEN_SEVER_PACKAGE_REQ = 1045,
            
        [global::ProtoBuf.ProtoEnum(Name = @"CS_OPEN_SEVER_PACKAGE_RES", Value = 1046)]
        CS_OPEN_SEVER_PACKAGE_RES = 1046,
        
        [global::ProtoBuf.ProtoEnum(Name = @"CS_SCUFFLE_DAILY_REWARD_REQ", Value = 1047)]
        CS_SCUFFLE_DAILY_REWARD_REQ = 1047,
            
        [global::ProtoBuf.ProtoEnum(Name = @"CS_SCUFFLE_DAILY_REWARD_RES", Value = 1048)]
        CS_SCUFFLE_DAILY_REWARD_RES = 1048,

        [global::ProtoBuf.ProtoEnum(Name = @"CS_QUERY_MYRANK_REQ", Value = 1049)]
        CS_QUERY_MYRANK_REQ = 1049,
            
        [global::ProtoBuf.ProtoEnum(Name = @"CS_QUERY_MYRANK_RES", Value = 1050)]
        CS_QUERY_MYRANK_RES = 1050,

        [global::ProtoBuf.ProtoEnum(Name = @"CS_GET_ACTIVE_CONTROL_REQ", Value = 1051)]
        CS_GET_ACTIVE_CONTROL_REQ = 1051,
            
        [global::ProtoBuf.ProtoEnum(Name = @"CS_GET_ACTIVE_CONTROL_RES", Value = 1052)]
        CS_GET_ACTIVE_CONTROL_RES = 1052,

        [global::ProtoBuf.ProtoEnum(Name = @"CS_QUERY_SCUFFLE_BOX_REQ", Value = 1053)]
        CS_QUERY_SCUFFLE_BOX_REQ = 1053,
            
        [global::ProtoBuf.ProtoEnum(Name = @"CS_QUERY_SCUFFLE_BOX_RES", Value = 1054)]
        CS_QUERY_SCUFFLE_BOX_RES = 1054,

        [global::ProtoBuf.ProtoEnum(Name = @"CS_QUERY_NOVICE_PACKAGE_REQ", Value = 1055)]
        CS_QUERY_NOVICE_PACKAGE_REQ = 1055,
            
        [global::ProtoBuf.ProtoEnum(Name = @"CS_QUERY_NOVICE_PACKAGE_RES", Value = 1056)]
        CS_QUERY_NOVICE_PACKAGE_RES = 1056,

        [global::ProtoBuf.ProtoEnum(Name = @"CS_LUCK_DRAW_REQ", Value = 1057)]
        CS_LUCK_DRAW_REQ = 1057,
            
        [global::ProtoBuf.ProtoEnum(Name = @"CS_LUCK_DRAW_RES", Value = 1058)]
        CS_LUCK_DRAW_RES = 1058,

        [global::ProtoBuf.ProtoEnum(Name = @"CS_GET_CHECKIN_REQ", Value = 1059)]
        CS_GET_CHECKIN_REQ = 1059,
            
        [global::ProtoBuf.ProtoEnum(Name = @"CS_GET_CHECKIN_RES", Value = 1060)]
        CS_GET_CHECKIN_RES = 1060,

        /// <summary>
        /// The doubletap commands take 1061 to 1066 and then resume at 1071. Walking the values one
        /// by one from 1061 meets four numbers, 1067 to 1070, that name no command.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"CS_DOUBLETAP_QUERY_REQ", Value = 1061)]
        CS_DOUBLETAP_QUERY_REQ = 1061,
            
        [global::ProtoBuf.ProtoEnum(Name = @"CS_DOUBLETAP_QUERY_RES", Value = 1062)]
        CS_DOUBLETAP_QUERY_RES = 1062,

        [global::ProtoBuf.ProtoEnum(Name = @"CS_DOUBLETAP_ENROL_REQ", Value = 1063)]
        CS_DOUBLETAP_ENROL_REQ = 1063,
            
        [global::ProtoBuf.ProtoEnum(Name = @"CS_DOUBLETAP_ENROL_RES", Value = 1064)]
        CS_DOUBLETAP_ENROL_RES = 1064,
            
        [global::ProtoBuf.ProtoEnum(Name = @"CS_GET_DOUBLETAP_RECORD_REQ", Value = 1065)]
        CS_GET_DOUBLETAP_RECORD_REQ = 1065,
            
        [global::ProtoBuf.ProtoEnum(Name = @"CS_GET_DOUBLETAP_RECORD_RES", Value = 1066)]
        CS_GET_DOUBLETAP_RECORD_RES = 1066,

        /// <summary>
        /// The pairing still holds after the gap: 1071 is the request and 1072 the response, then
        /// 1073/1074 for the reward.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"CS_DOUBLETAP_END_FIGHT_REQ", Value = 1071)]
        CS_DOUBLETAP_END_FIGHT_REQ = 1071,
            
        [global::ProtoBuf.ProtoEnum(Name = @"CS_DOUBLETAP_END_FIGHT_RES", Value = 1072)]
        CS_DOUBLETAP_END_FIGHT_RES = 1072,
            
        [global::ProtoBuf.ProtoEnum(Name = @"CS_DOUBLETAP_GET_REWARD_REQ", Value = 1073)]
        CS_DOUBLETAP_GET_REWARD_REQ = 1073,
            
        [global::ProtoBuf.ProtoEnum(Name = @"CS_DOUBLETAP_GET_REWARD_RES", Value = 1074)]
        CS_DOUBLETAP_GET_REWARD_RES = 1074,
        
        [global::ProtoBuf.ProtoEnum(Name = @"CS_GET_INVESTMENT_REWARD_REQ", Value = 1075)]
        CS_GET_INVESTMENT_REWARD_REQ = 1075,
            
        [global::ProtoBuf.ProtoEnum(Name = @"CS_GET_INVESTMENT_REWARD_RES", Value = 1076)]
        CS_GET_INVESTMENT_REWARD_RES = 1076,
        
        /// <summary>
        /// This is the highest pair. A new command pair placed after it would take 1079 and 1080 to
        /// keep requests odd and responses at request + 1.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"CS_GET_CHARGING_POINT_REQ", Value = 1077)]
        CS_GET_CHARGING_POINT_REQ = 1077,
            
        [global::ProtoBuf.ProtoEnum(Name = @"CS_GET_CHARGING_POINT_RES", Value = 1078)]
        CS_GET_CHARGING_POINT_RES = 1078
    }
}
