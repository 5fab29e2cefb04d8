/*
 * Declares protobuf-net message contracts for activity data and for the requests and replies that
 * fetch notices and activity details. Each class maps its properties to numbered wire tags.
 * Required scalars sit in plain fields. Optional scalars sit in nullable fields, whose *Specified,
 * ShouldSerialize* and Reset* members let the serializer tell an absent value from 0 or an empty
 * string. Repeated fields are get-only lists created with the object, so decoding fills them in
 * place. CSGetActiveInfoRes is the hub: it carries a return code plus one optional slot for each
 * activity kind, and every class keeps unknown wire fields in an extension object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace rallario
{
    /// <summary>
    /// Message for a package activity. The Name strings on the contract and its members name types
    /// and fields in generated schemas, but on the wire only the tag numbers identify a field.
    /// </summary>
    [Serializable, ProtoContract(Name = @"PackgeActiveInfo")]
    public class PackgeActiveInfo : IExtensible
    {
        /// <summary>
        /// Required field, so it is written on every serialize even when 0; that is why it has no
        /// nullable backing and no Specified companion.
        /// </summary>
        private int _state;
        /// <summary>
        /// Optional fields use nullable backing. Null means the field was not received or has been
        /// cleared, and such a field is left out when serializing.
        /// </summary>
        private int? _packge_id;
        private string _package_name;
        /// <summary>
        /// Readonly and created here, so goods_list is never null. Decoding appends items to this
        /// existing list rather than replacing it, so decoding twice into one instance keeps the
        /// old items in front of the new ones.
        /// </summary>
        private readonly List<GoodsInfo> _goods_list = new List<GoodsInfo>();
        private int? _grade;
        private int? _level;
        private string _desc;
        /// <summary>
        /// Holds wire fields whose tags this class does not declare, so they survive a decode and
        /// re-encode. It is created lazily through GetExtensionObject.
        /// </summary>
        private IExtension extensionObject;
        /// <summary>
        /// TwosComplement writes the int as a plain varint: small non-negative values take one or
        /// two bytes, while any negative value takes ten.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"state", DataFormat = DataFormat.TwosComplement)]
        public int state
        {
            get { return _state; }
            set { _state = value; }
        }
        /// <summary>
        /// Tag 3 follows tag 1 with no member on tag 2. Decoders match fields by tag, not by
        /// property order, so existing numbers must not be renumbered or reused.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"packge_id", DataFormat = DataFormat.TwosComplement)]
        public int packge_id
        {
            // Reads as 0 when absent, so a 0 alone cannot show whether the field was sent;
            // packge_idSpecified tells that. Assigning any value, 0 included, marks the field
            // present.
            get { return _packge_id ?? default(int); }
            set { _packge_id = value; }
        }
        /// <summary>
        /// XmlIgnore and Browsable(false) keep this presence flag out of XML serialization and
        /// property grids; it exists only to drive optional-field handling.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool packge_idSpecified
        {
            get { return _packge_id != null; }
            set
            {
                // Acts only when the requested state differs from the current one. With _packge_id
                // null, setting true gives true == true, so it stores the getter's 0 and the field
                // becomes present as 0. With _packge_id 7, setting false gives false == false and
                // clears it to null, while setting true leaves 7 untouched.
                if (value == (_packge_id == null)) _packge_id = value ? packge_id : (int?)null;
            }
        }
        private bool ShouldSerializepackge_id() { return packge_idSpecified; }
        private void Resetpackge_id() { packge_idSpecified = false; }
        [ProtoMember(4, IsRequired = false, Name = @"package_name", DataFormat = DataFormat.Default)]
        public string package_name
        {
            // Absent strings read as empty rather than null, so callers can use the value without
            // a null check. package_nameSpecified still tells an absent field from an explicitly
            // sent empty string.
            get { return _package_name ?? ""; }
            set { _package_name = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool package_nameSpecified
        {
            get { return _package_name != null; }
            set
            {
                // Same toggle as for the ints. Switching to true while null stores the getter's
                // empty string, making the field present but empty; switching to false drops the
                // text.
                if (value == (_package_name == null)) _package_name = value ? package_name : (string)null;
            }
        }
        private bool ShouldSerializepackage_name() { return package_nameSpecified; }
        private void Resetpackage_name() { package_nameSpecified = false; }
        /// <summary>
        /// Repeated field: an empty list writes nothing, so on the wire an empty list and a missing
        /// one look the same.
        /// </summary>
        [ProtoMember(5, Name = @"goods_list", DataFormat = DataFormat.Default)]
        public List<GoodsInfo> goods_list
        {
            get { return _goods_list; }
        }
        [ProtoMember(6, IsRequired = false, Name = @"grade", DataFormat = DataFormat.TwosComplement)]
        public int grade
        {
            get { return _grade ?? default(int); }
            set { _grade = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool gradeSpecified
        {
            get { return _grade != null; }
            set
            {
                if (value == (_grade == null)) _grade = value ? grade : (int?)null;
            }
        }
        private bool ShouldSerializegrade() { return gradeSpecified; }
        private void Resetgrade() { gradeSpecified = false; }
        [ProtoMember(7, IsRequired = false, Name = @"level", DataFormat = DataFormat.TwosComplement)]
        public int level
        {
            get { return _level ?? default(int); }
            set { _level = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool levelSpecified
        {
            get { return _level != null; }
            set
            {
                if (value == (_level == null)) _level = value ? level : (int?)null;
            }
        }
        private bool ShouldSerializelevel() { return levelSpecified; }
        private void Resetlevel() { levelSpecified = false; }
        [ProtoMember(8, IsRequired = false, Name = @"desc", DataFormat = DataFormat.Default)]
        public string desc
        {
            get { return _desc ?? ""; }
            set { _desc = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool descSpecified
        {
            get { return _desc != null; }
            set
            {
                if (value == (_desc == null)) _desc = value ? desc : (string)null;
            }
        }
        private bool ShouldSerializedesc() { return descSpecified; }
        private void Resetdesc() { descSpecified = false; }
        /// <summary>
        /// protobuf-net calls this explicit IExtensible member to reach the unknown-field store.
        /// With createIfMissing false it hands back the store only if one exists; with true it
        /// allocates the store on first use.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Exchange activity: a required id plus a list of exchange entries, each described by the
    /// nested ExchangeInfo class.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CollectActiveInfo")]
    public class CollectActiveInfo : IExtensible
    {
        private int _active_id;
        private readonly List<ExchangeInfo> _exchange_info = new List<ExchangeInfo>();
        private IExtension extensionObject;
        [ProtoMember(1, IsRequired = true, Name = @"active_id", DataFormat = DataFormat.TwosComplement)]
        public int active_id
        {
            get { return _active_id; }
            set { _active_id = value; }
        }
        [ProtoMember(2, Name = @"exchange_info", DataFormat = DataFormat.Default)]
        public List<CollectActiveInfo.ExchangeInfo> exchange_info
        {
            get { return _exchange_info; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        /// <summary>
        /// One exchange entry. All three counters are required and written even when 0, while the
        /// two item lists are repeated and may be empty.
        /// </summary>
        [Serializable, ProtoContract(Name = @"ExchangeInfo")]
        public class ExchangeInfo : IExtensible
        {
            private int _id;
            private int _total_exchange_num;
            /// <summary>
            /// Nothing here ties rest_exchange_num to total_exchange_num. Rest 3 of total 5 and
            /// rest 9 of total 5 both encode and decode unchanged, so any bound must be kept by the
            /// code that fills these fields.
            /// </summary>
            private int _rest_exchange_num;
            private readonly List<GoodsInfo> _goods_list = new List<GoodsInfo>();
            /// <summary>
            /// A separate list under tag 5 from goods_list under tag 4. Both hold GoodsInfo, so
            /// only the tag tells a decoder which list an item belongs to.
            /// </summary>
            private readonly List<GoodsInfo> _cost_element_list = new List<GoodsInfo>();
            private IExtension extensionObject;
            [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
            public int id
            {
                get { return _id; }
                set { _id = value; }
            }
            [ProtoMember(2, IsRequired = true, Name = @"total_exchange_num", DataFormat = DataFormat.TwosComplement)]
            public int total_exchange_num
            {
                get { return _total_exchange_num; }
                set { _total_exchange_num = value; }
            }
            [ProtoMember(3, IsRequired = true, Name = @"rest_exchange_num", DataFormat = DataFormat.TwosComplement)]
            public int rest_exchange_num
            {
                get { return _rest_exchange_num; }
                set { _rest_exchange_num = value; }
            }
            [ProtoMember(4, Name = @"goods_list", DataFormat = DataFormat.Default)]
            public List<GoodsInfo> goods_list
            {
                get { return _goods_list; }
            }
            [ProtoMember(5, Name = @"cost_element_list", DataFormat = DataFormat.Default)]
            public List<GoodsInfo> cost_element_list
            {
                get { return _cost_element_list; }
            }
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            }
        }
    }

    /// <summary>
    /// Online-reward activity: a required id plus reward entries, each with an optional time window
    /// and its items.
    /// </summary>
    [Serializable, ProtoContract(Name = @"OnlineRewardActiveInfo")]
    public class OnlineRewardActiveInfo : IExtensible
    {
        private int _active_id;
        private readonly List<RewardInfo> _reward_info_list = new List<RewardInfo>();
        private IExtension extensionObject;
        [ProtoMember(1, IsRequired = true, Name = @"active_id", DataFormat = DataFormat.TwosComplement)]
        public int active_id
        {
            get { return _active_id; }
            set { _active_id = value; }
        }
        [ProtoMember(2, Name = @"reward_info_list", DataFormat = DataFormat.Default)]
        public List<OnlineRewardActiveInfo.RewardInfo> reward_info_list
        {
            get { return _reward_info_list; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [Serializable, ProtoContract(Name = @"RewardInfo")]
        public class RewardInfo : IExtensible
        {
            private int _id;
            /// <summary>
            /// Both timestamps are optional ints that read as 0 when absent. Test
            /// start_timestampSpecified or end_timestampSpecified before treating 0 as a real time.
            /// </summary>
            private int? _start_timestamp;
            private int? _end_timestamp;
            private readonly List<GoodsInfo> _reward_list = new List<GoodsInfo>();
            private IExtension extensionObject;
            [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
            public int id
            {
                get { return _id; }
                set { _id = value; }
            }
            [ProtoMember(2, IsRequired = false, Name = @"start_timestamp", DataFormat = DataFormat.TwosComplement)]
            public int start_timestamp
            {
                get { return _start_timestamp ?? default(int); }
                set { _start_timestamp = value; }
            }
            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool start_timestampSpecified
            {
                get { return _start_timestamp != null; }
                set
                {
                    // Same present/absent toggle as the other optional fields. Clearing it makes
                    // ShouldSerializestart_timestamp return false, so tag 2 is omitted on the next
                    // encode.
                    if (value == (_start_timestamp == null)) _start_timestamp = value ? start_timestamp : (int?)null;
                }
            }
            private bool ShouldSerializestart_timestamp() { return start_timestampSpecified; }
            private void Resetstart_timestamp() { start_timestampSpecified = false; }
            [ProtoMember(3, IsRequired = false, Name = @"end_timestamp", DataFormat = DataFormat.TwosComplement)]
            public int end_timestamp
            {
                get { return _end_timestamp ?? default(int); }
                set { _end_timestamp = value; }
            }
            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool end_timestampSpecified
            {
                get { return _end_timestamp != null; }
                set
                {
                    if (value == (_end_timestamp == null)) _end_timestamp = value ? end_timestamp : (int?)null;
                }
            }
            private bool ShouldSerializeend_timestamp() { return end_timestampSpecified; }
            private void Resetend_timestamp() { end_timestampSpecified = false; }
            /// <summary>
            /// Tag 4 repeated list. Like the other get-only lists, it is appended to during decode
            /// and is never null.
            /// </summary>
            [ProtoMember(4, Name = @"reward_list", DataFormat = DataFormat.Default)]
            public List<GoodsInfo> reward_list
            {
                get { return _reward_list; }
            }
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            }
        }
    }

    /// <summary>
    /// Treasure activity: a required id and a list of PackageInfo entries.
    /// </summary>
    [Serializable, ProtoContract(Name = @"TreasureActiveInfo")]
    public class TreasureActiveInfo : IExtensible
    {
        private int _active_id;
        private readonly List<PackageInfo> _package_info_list = new List<PackageInfo>();
        private IExtension extensionObject;
        [ProtoMember(1, IsRequired = true, Name = @"active_id", DataFormat = DataFormat.TwosComplement)]
        public int active_id
        {
            get { return _active_id; }
            set { _active_id = value; }
        }
        [ProtoMember(2, Name = @"package_info_list", DataFormat = DataFormat.Default)]
        public List<TreasureActiveInfo.PackageInfo> package_info_list
        {
            get { return _package_info_list; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        /// <summary>
        /// Every field of this entry is required and plain, so a freshly built entry writes all
        /// four tags, each as 0 until set.
        /// </summary>
        [Serializable, ProtoContract(Name = @"PackageInfo")]
        public class PackageInfo : IExtensible
        {
            private int _reward_id;
            private int _cost_box_num;
            private int _package_id;
            private int _package_type;
            private IExtension extensionObject;
            [ProtoMember(1, IsRequired = true, Name = @"reward_id", DataFormat = DataFormat.TwosComplement)]
            public int reward_id
            {
                get { return _reward_id; }
                set { _reward_id = value; }
            }
            [ProtoMember(2, IsRequired = true, Name = @"cost_box_num", DataFormat = DataFormat.TwosComplement)]
            public int cost_box_num
            {
                get { return _cost_box_num; }
                set { _cost_box_num = value; }
            }
            [ProtoMember(3, IsRequired = true, Name = @"package_id", DataFormat = DataFormat.TwosComplement)]
            public int package_id
            {
                get { return _package_id; }
                set { _package_id = value; }
            }
            [ProtoMember(4, IsRequired = true, Name = @"package_type", DataFormat = DataFormat.TwosComplement)]
            public int package_type
            {
                get { return _package_type; }
                set { _package_type = value; }
            }
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            }
        }
    }

    /// <summary>
    /// Activity with a time window and two text fields. Unlike the optional fields elsewhere, every
    /// member here is required and has no presence flag.
    /// </summary>
    [Serializable, ProtoContract(Name = @"GunLuckDrawActiveInfo")]
    public class GunLuckDrawActiveInfo : IExtensible
    {
        private int _active_id;
        private int _start_timestamp;
        private int _end_timestamp;
        private string _content;
        private string _reward;
        private IExtension extensionObject;
        [ProtoMember(1, IsRequired = true, Name = @"active_id", DataFormat = DataFormat.TwosComplement)]
        public int active_id
        {
            get { return _active_id; }
            set { _active_id = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"start_timestamp", DataFormat = DataFormat.TwosComplement)]
        public int start_timestamp
        {
            get { return _start_timestamp; }
            set { _start_timestamp = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"end_timestamp", DataFormat = DataFormat.TwosComplement)]
        public int end_timestamp
        {
            get { return _end_timestamp; }
            set { _end_timestamp = value; }
        }
        /// <summary>
        /// These string getters return the stored value as is, so a null stays null instead of
        /// falling back to the empty string that the optional strings use.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"content", DataFormat = DataFormat.Default)]
        public string content
        {
            get { return _content; }
            set { _content = value; }
        }
        [ProtoMember(5, IsRequired = true, Name = @"reward", DataFormat = DataFormat.Default)]
        public string reward
        {
            get { return _reward; }
            set { _reward = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Request with no fields of its own. It encodes to nothing beyond any unknown fields kept in
    /// its extension object, so the message type alone carries the request.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CSGetNoticeReq")]
    public class CSGetNoticeReq : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Reply carrying a return code and the notices. The notice list is never null and is empty
    /// when none were sent.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CSGetNoticeRes")]
    public class CSGetNoticeRes : IExtensible
    {
        private int _RetCode;
        private readonly List<NoticeInfo> _notice_info_list = new List<NoticeInfo>();
        private IExtension extensionObject;
        /// <summary>
        /// Required, so the code is written even when 0.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"RetCode", DataFormat = DataFormat.TwosComplement)]
        public int RetCode
        {
            get { return _RetCode; }
            set { _RetCode = value; }
        }
        [ProtoMember(2, Name = @"notice_info_list", DataFormat = DataFormat.Default)]
        public List<NoticeInfo> notice_info_list
        {
            get { return _notice_info_list; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Asks for one activity, identified by both a type and an id. Both are required and written
    /// even when 0.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CSGetActiveInfoReq")]
    public class CSGetActiveInfoReq : IExtensible
    {
        private int _active_type;
        private int _active_id;
        private IExtension extensionObject;
        [ProtoMember(1, IsRequired = true, Name = @"active_type", DataFormat = DataFormat.TwosComplement)]
        public int active_type
        {
            get { return _active_type; }
            set { _active_type = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"active_id", DataFormat = DataFormat.TwosComplement)]
        public int active_id
        {
            get { return _active_id; }
            set { _active_id = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Reply to CSGetActiveInfoReq: a required RetCode, optional active_type and state, and one
    /// optional slot per activity kind. Null slots are not written, so after decoding only the
    /// slots the sender filled are non-null.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CSGetActiveInfoRes")]
    public class CSGetActiveInfoRes : IExtensible
    {
        private int _RetCode;
        /// <summary>
        /// Optional; reads 0 when absent. active_typeSpecified tells a missing value from a sent 0.
        /// </summary>
        private int? _active_type;
        private PvpRankActiveInfo _pvp_rank_info;
        private PackgeActiveInfo _packge_active;
        private int? _state;
        private CollectActiveInfo _colle_active_info;
        private OnlineRewardActiveInfo _online_reward_info;
        private TreasureActiveInfo _treasure_info;
        private GunLuckDrawActiveInfo _gun_luck_draw_info;
        private DrawInfo _draw_info;
        private CheckinInfo _checkin_info;
        private InvestmentInfo _investment_info;
        private RechargeActiveInfo _recharge_info;
        private TimedChallengeActiveInfo _timed_challenge_info;
        private IExtension extensionObject;
        [ProtoMember(1, IsRequired = true, Name = @"RetCode", DataFormat = DataFormat.TwosComplement)]
        public int RetCode
        {
            get { return _RetCode; }
            set { _RetCode = value; }
        }
        [ProtoMember(2, IsRequired = false, Name = @"active_type", DataFormat = DataFormat.TwosComplement)]
        public int active_type
        {
            get { return _active_type ?? default(int); }
            set { _active_type = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool active_typeSpecified
        {
            get { return _active_type != null; }
            set
            {
                if (value == (_active_type == null)) _active_type = value ? active_type : (int?)null;
            }
        }
        private bool ShouldSerializeactive_type() { return active_typeSpecified; }
        private void Resetactive_type() { active_typeSpecified = false; }

        /// <summary>
        /// Tag 3 has no member, and the slots start at tag 4. Message-typed members need no
        /// Specified flag because null already means absent; DefaultValue(null) marks null as their
        /// default.
        /// </summary>
        [DefaultValue(null)]
        [ProtoMember(4, IsRequired = false, Name = @"pvp_rank_info", DataFormat = DataFormat.Default)]
        public PvpRankActiveInfo pvp_rank_info
        {
            get { return _pvp_rank_info; }
            set { _pvp_rank_info = value; }
        }
        [ProtoMember(5, IsRequired = false, Name = @"packge_active", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PackgeActiveInfo packge_active
        {
            get { return _packge_active; }
            set { _packge_active = value; }
        }
        /// <summary>
        /// state sits at tag 6 between the message slots. It is an optional int with the same
        /// nullable and Specified handling as active_type.
        /// </summary>
        [ProtoMember(6, IsRequired = false, Name = @"state", DataFormat = DataFormat.TwosComplement)]
        public int state
        {
            get { return _state ?? default(int); }
            set { _state = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool stateSpecified
        {
            get { return _state != null; }
            set
            {
                if (value == (_state == null)) _state = value ? state : (int?)null;
            }
        }
        private bool ShouldSerializestate() { return stateSpecified; }
        private void Resetstate() { stateSpecified = false; }
        [DefaultValue(null)]
        [ProtoMember(7, IsRequired = false, Name = @"colle_active_info", DataFormat = DataFormat.Default)]
        public CollectActiveInfo colle_active_info
        {
            get { return _colle_active_info; }
            set { _colle_active_info = value; }
        }
        [ProtoMember(8, IsRequired = false, Name = @"online_reward_info", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public OnlineRewardActiveInfo online_reward_info
        {
            get { return _online_reward_info; }
            set { _online_reward_info = value; }
        }
        [DefaultValue(null)]
        [ProtoMember(9, IsRequired = false, Name = @"treasure_info", DataFormat = DataFormat.Default)]
        public TreasureActiveInfo treasure_info
        {
            get { return _treasure_info; }
            set { _treasure_info = value; }
        }
        [DefaultValue(null)]
        [ProtoMember(10, IsRequired = false, Name = @"gun_luck_draw_info", DataFormat = DataFormat.Default)]
        public GunLuckDrawActiveInfo gun_luck_draw_info
        {
            get { return _gun_luck_draw_info; }
            set { _gun_luck_draw_info = value; }
        }
        [DefaultValue(null)]
        [ProtoMember(11, IsRequired = false, Name = @"draw_info", DataFormat = DataFormat.Default)]
        public DrawInfo draw_info
        {
            get { return _draw_info; }
            set { _draw_info = value; }
        }
        [ProtoMember(12, IsRequired = false, Name = @"checkin_info", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public CheckinInfo checkin_info
        {
            get { return _checkin_info; }
            set { _checkin_info = value; }
        }
        [ProtoMember(13, IsRequired = false, Name = @"investment_info", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public InvestmentInfo investment_info
        {
            get { return _investment_info; }
            set { _investment_info = value; }
        }
        [ProtoMember(14, IsRequired = false, Name = @"recharge_info", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public RechargeActiveInfo recharge_info
        {
            get { return _recharge_info; }
            set { _recharge_info = value; }
        }
        /// <summary>
        /// Highest tag in this message. Any new slot needs a number not already used here, since
        /// decoders match fields by tag.
        /// </summary>
        [ProtoMember(15, IsRequired = false, Name = @"timed_challenge_info", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public TimedChallengeActiveInfo timed_challenge_info
        {
            get { return _timed_challenge_info; }
            set { _timed_challenge_info = value; }
        }
        /// <summary>
        /// Same unknown-field store as the other classes, so a decoded reply keeps tags this class
        /// does not declare and writes them back when re-encoded.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
