/*
 * Defines the protobuf-net request and response messages for uploading a phone number with
 * activity details, fetching an activity's rewards and schedule, a package lucky draw, listing the
 * activity center, and exchanging owned goods for an award. Each class only holds data, and
 * protobuf-net encodes and decodes its properties by their ProtoMember tag numbers, so the tags,
 * not the property names, fix the wire format. Each optional field is stored in a nullable int or
 * a string that may be null, so "unset" stays distinct from a default value. Each optional field
 * also has a Specified property and ShouldSerialize/Reset methods that the serializer consults
 * before writing it. Repeated fields are get-only lists that decoding fills in place, and the
 * IExtensible store keeps unknown tags so they survive a decode and re-encode.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ProtoBuf;
using System.ComponentModel;

namespace rallario
{
    /// <summary>
    /// Phone upload request: tags 1 to 3 are required and carry no presence tracking, while tags 4
    /// to 6 are optional and each has a Specified flag.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CSUploadUserPhoneReq")]
    public class CSUploadUserPhoneReq : IExtensible
    {
        /// <summary>
        /// Backs a required member, so protobuf-net writes tag 1 on every encode instead of
        /// skipping it when it holds the default.
        /// </summary>
        private string _phone_num;

        private int _active_type;

        private string _consumer_info;

        /// <summary>
        /// Nullable so that "never set" (null) differs from an explicit 0; the active_id getter
        /// hides the difference by returning 0 for both.
        /// </summary>
        private int? _active_id;

        private string _reward_info;

        private string _address;

        /// <summary>
        /// Holds tags this contract does not declare; it stays null until GetExtensionObject is
        /// asked to create it.
        /// </summary>
        private IExtension extensionObject;


        public CSUploadUserPhoneReq()
        {
        }


        /// <summary>
        /// protobuf-net calls this while decoding to store unknown tags and while encoding to write
        /// them back; Extensible.GetExtensionObject allocates the store only when createIfMissing
        /// is true.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }


        [ProtoMember(1, IsRequired = true, Name = @"phone_num", DataFormat = DataFormat.Default)]
        public string phone_num
        {
            get { return _phone_num; }
            set { _phone_num = value; }
        }


        /// <summary>
        /// TwosComplement sends the int as a plain varint: 0 to 127 fits in one byte, but any
        /// negative value is sign-extended and takes ten bytes.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"active_type", DataFormat = DataFormat.TwosComplement)]
        public int active_type
        {
            get { return _active_type; }
            set { _active_type = value; }
        }


        [ProtoMember(3, IsRequired = true, Name = @"consumer_info", DataFormat = DataFormat.Default)]
        public string consumer_info
        {
            get { return _consumer_info; }
            set { _consumer_info = value; }
        }


        [ProtoMember(4, IsRequired = false, Name = @"active_id", DataFormat = DataFormat.TwosComplement)]
        public int active_id
        {
            // Reads as 0 when unset, so 0 here can mean either case; active_idSpecified tells them
            // apart. Any assignment, including 0, marks the field present.
            get { return _active_id == null ? default(int) : _active_id.Value; }
            set { _active_id = value; }
        }

        [XmlIgnore]
        [Browsable(false)]
        public bool active_idSpecified
        {
            get { return _active_id != null; }
            set {
                // Acts only when the requested state differs from the current one. Setting true on
                // a null field stores the getter's fallback (0), so 0 is now sent; setting false
                // on a set field clears it to null. Example: after active_id = 5, setting
                // active_idSpecified = true changes nothing and 5 stays.
                if (value == (_active_id == null))
                    _active_id = value ? active_id : (int?) null;
            }
        }
        /// <summary>
        /// protobuf-net checks ShouldSerializeX before writing tag X, so an unset active_id is left
        /// off the wire; Resetactive_id goes through the Specified setter and sets the field back
        /// to null.
        /// </summary>
        private bool ShouldSerializeactive_id() { return active_idSpecified; }
        private void Resetactive_id() { active_idSpecified = false; }


        [ProtoMember(5, IsRequired = false, Name = @"reward_info", DataFormat = DataFormat.Default)]
        public string reward_info
        {
            // Unset reads as "" rather than null, so callers never get null here; only
            // reward_infoSpecified separates unset from an explicit empty string.
            get { return _reward_info ?? ""; }
            set { _reward_info = value; }
        }

        [XmlIgnore]
        [Browsable(false)]
        public bool reward_infoSpecified
        {
            get { return _reward_info != null; }
            set {
                // Turning the flag on for a null field stores "", so an empty string is then
                // encoded; turning it off drops whatever text was held.
                if (value == (_reward_info == null))
                    _reward_info = value ? reward_info : null;
            }
        }
        /// <summary>
        /// Returns false while reward_info is null, so tag 5 is omitted, not sent empty.
        /// </summary>
        private bool ShouldSerializereward_info() { return reward_infoSpecified; }
        private void Resetreward_info() { reward_infoSpecified = false; }


        [ProtoMember(6, IsRequired = false, Name = @"address", DataFormat = DataFormat.Default)]
        public string address
        {
            // Same presence pattern as reward_info: reads as "" when unset, and assigning null
            // through this setter makes it unset again.
            get { return _address ?? ""; }
            set { _address = value; }
        }

        [XmlIgnore]
        [Browsable(false)]
        public bool addressSpecified
        {
            get { return _address != null; }
            set {
                // Setting true on a null address stores "" and makes tag 6 present; setting false
                // discards the stored address.
                if (value == (_address == null))
                    _address = value ? address : null;
            }
        }
        private bool ShouldSerializeaddress() { return addressSpecified; }
        private void Resetaddress() { addressSpecified = false; }
    }

    /// <summary>
    /// Response to the phone upload with only a required status code; this file does not define
    /// what its values mean.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CSUploadUserPhoneRes")]
    public class CSUploadUserPhoneRes : IExtensible
    {
        private int _RetCode;

        private IExtension extensionObject;


        public CSUploadUserPhoneRes()
        {
        }


        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }


        /// <summary>
        /// Required, so a RetCode of 0 is still written rather than skipped.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"RetCode", DataFormat = DataFormat.TwosComplement)]
        public int RetCode
        {
            get { return _RetCode; }
            set { _RetCode = value; }
        }
    }

    /// <summary>
    /// Unlike the phone upload request, here both active_type and active_id are required, so both
    /// go on the wire even when 0.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CSGetActiveRewardReq")]
    public class CSGetActiveRewardReq : IExtensible
    {
        private int _active_type;

        private int _active_id;

        private IExtension extensionObject;


        public CSGetActiveRewardReq()
        {
        }


        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }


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
    }

    /// <summary>
    /// Reward lookup response: a required status code, a list of goods, and optional rank, rule
    /// text, start and end date strings and score.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CSGetActiveRewardRes")]
    public class CSGetActiveRewardRes : IExtensible
    {
        private int _RetCode;

        /// <summary>
        /// Readonly and created with the object, so reward_list is never null. With no setter,
        /// protobuf-net adds decoded items to this same list, so decoding into an object that
        /// already holds items adds to them.
        /// </summary>
        private readonly List<GoodsInfo> _reward_list = new List<GoodsInfo>();

        private int? _rank_num;

        private string _receive_reward_rule;

        private string _start_date;

        private string _end_date;

        private int? _score;

        private IExtension extensionObject;


        public CSGetActiveRewardRes()
        {
        }


        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }


        [ProtoMember(1, IsRequired = true, Name = @"RetCode", DataFormat = DataFormat.TwosComplement)]
        public int RetCode
        {
            get { return _RetCode; }
            set { _RetCode = value; }
        }

        /// <summary>
        /// A repeated field has no IsRequired; an empty list writes nothing for tag 2, and the
        /// receiver sees an empty list.
        /// </summary>
        [ProtoMember(2, Name = @"reward_list", DataFormat = DataFormat.Default)]
        public List<GoodsInfo> reward_list
        {
            get { return _reward_list; }
        }


        [ProtoMember(3, IsRequired = false, Name = @"rank_num", DataFormat = DataFormat.TwosComplement)]
        public int rank_num
        {
            // Reads as 0 when the sender omitted tag 3; check rank_numSpecified before treating 0
            // as a real rank.
            get { return _rank_num == null ? default(int) : _rank_num.Value; }
            set { _rank_num = value; }
        }

        [XmlIgnore]
        [Browsable(false)]
        public bool rank_numSpecified
        {
            get { return _rank_num != null; }
            set {
                // Setting true on an absent rank stores 0 and makes it present; setting false
                // removes it; matching states leave the field alone.
                if (value == (_rank_num == null))
                    _rank_num = value ? rank_num : (int?) null;
            }
        }
        private bool ShouldSerializerank_num() { return rank_numSpecified; }
        private void Resetrank_num() { rank_numSpecified = false; }


        [ProtoMember(4, IsRequired = false, Name = @"receive_reward_rule", DataFormat = DataFormat.Default)]
        public string receive_reward_rule
        {
            // Reads as "" when absent, so a missing rule and an empty rule look the same unless
            // receive_reward_ruleSpecified is checked.
            get { return _receive_reward_rule ?? ""; }
            set { _receive_reward_rule = value; }
        }

        [XmlIgnore]
        [Browsable(false)]
        public bool receive_reward_ruleSpecified
        {
            get { return _receive_reward_rule != null; }
            set {
                if (value == (_receive_reward_rule == null))
                    _receive_reward_rule = value ? receive_reward_rule : null;
            }
        }
        private bool ShouldSerializereceive_reward_rule() { return receive_reward_ruleSpecified; }
        private void Resetreceive_reward_rule() { receive_reward_ruleSpecified = false; }


        [ProtoMember(5, IsRequired = false, Name = @"start_date", DataFormat = DataFormat.Default)]
        public string start_date
        {
            // Dates travel as opaque strings with no parsing or validation here; they read as ""
            // when tag 5 is absent.
            get { return _start_date ?? ""; }
            set { _start_date = value; }
        }

        [XmlIgnore]
        [Browsable(false)]
        public bool start_dateSpecified
        {
            get { return _start_date != null; }
            set {
                if (value == (_start_date == null))
                    _start_date = value ? start_date : null;
            }
        }
        private bool ShouldSerializestart_date() { return start_dateSpecified; }
        private void Resetstart_date() { start_dateSpecified = false; }


        [ProtoMember(6, IsRequired = false, Name = @"end_date", DataFormat = DataFormat.Default)]
        public string end_date
        {
            // Same pattern as start_date for tag 6; this code does not check that end_date comes
            // after start_date.
            get { return _end_date ?? ""; }
            set { _end_date = value; }
        }

        [XmlIgnore]
        [Browsable(false)]
        public bool end_dateSpecified
        {
            get { return _end_date != null; }
            set {
                if (value == (_end_date == null))
                    _end_date = value ? end_date : null;
            }
        }
        private bool ShouldSerializeend_date() { return end_dateSpecified; }
        private void Resetend_date() { end_dateSpecified = false; }


        [ProtoMember(7, IsRequired = false, Name = @"score", DataFormat = DataFormat.TwosComplement)]
        public int score
        {
            // Reads as 0 when unset; scoreSpecified tells that apart from a score of 0.
            get { return _score == null ? default(int) : _score.Value; }
            set { _score = value; }
        }

        [XmlIgnore]
        [Browsable(false)]
        public bool scoreSpecified
        {
            get { return _score != null; }
            set {
                if (value == (_score == null))
                    _score = value ? score : (int?) null;
            }
        }
        private bool ShouldSerializescore() { return scoreSpecified; }
        private void Resetscore() { scoreSpecified = false; }
    }

    /// <summary>
    /// Lucky draw request with no declared fields: encoding writes nothing but any kept extension
    /// data, so the message type alone makes the request.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CSPackageLuckDrawReq")]
    public class CSPackageLuckDrawReq : IExtensible
    {
        private IExtension extensionObject;


        public CSPackageLuckDrawReq()
        {
        }


        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Lucky draw result: a required status code and the drawn goods, which are read from the
    /// get-only list that decoding fills.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CSPackageLuckDrawRes")]
    public class CSPackageLuckDrawRes : IExtensible
    {
        private int _RetCode;

        private readonly List<GoodsInfo> _reward_list = new List<GoodsInfo>();

        private IExtension extensionObject;


        public CSPackageLuckDrawRes()
        {
        }


        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }


        [ProtoMember(1, IsRequired = true, Name = @"RetCode", DataFormat = DataFormat.TwosComplement)]
        public int RetCode
        {
            get { return _RetCode; }
            set { _RetCode = value; }
        }

        [ProtoMember(2, Name = @"reward_list", DataFormat = DataFormat.Default)]
        public List<GoodsInfo> reward_list
        {
            get { return _reward_list; }
        }
    }

    /// <summary>
    /// Activity center request with a single optional action_type, the only optional field in this
    /// file whose unset value is not 0 or "".
    /// </summary>
    [Serializable, ProtoContract(Name = @"CSGetActiveCenterReq")]
    public class CSGetActiveCenterReq : IExtensible
    {
        private int? _action_type;

        private IExtension extensionObject;


        public CSGetActiveCenterReq()
        {
        }


        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }


        [ProtoMember(1, IsRequired = false, Name = @"action_type", DataFormat = DataFormat.TwosComplement)]
        public int action_type
        {
            // An unset action_type reads as 1, not 0. A fresh request therefore reports
            // action_type == 1 but action_typeSpecified == false, and tag 1 is not written.
            get { return _action_type == null ? 1 : _action_type.Value; }
            set { _action_type = value; }
        }

        [XmlIgnore]
        [Browsable(false)]
        public bool action_typeSpecified
        {
            get { return _action_type != null; }
            set {
                // Setting true on an unset field stores 1, the getter's fallback, so tag 1 is then
                // sent with value 1; setting false clears it and reading gives 1 again.
                if (value == (_action_type == null))
                    _action_type = value ? action_type : (int?) null;
            }
        }
        private bool ShouldSerializeaction_type() { return action_typeSpecified; }
        private void Resetaction_type() { action_typeSpecified = false; }
    }

    /// <summary>
    /// Activity center response: a required status code plus two repeated lists of the nested
    /// ActiveInfo and CollectElementInfo messages.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CSGetActiveCenterRes")]
    public class CSGetActiveCenterRes : IExtensible
    {
        private int _RetCode;

        /// <summary>
        /// Built once and never replaced; decoding adds one ActiveInfo per tag 2 entry, in wire
        /// order.
        /// </summary>
        private readonly List<CSGetActiveCenterRes.ActiveInfo> _active_info_list = new List<CSGetActiveCenterRes.ActiveInfo>();

        /// <summary>
        /// Filled the same way from tag 3 entries, separately from the activity list.
        /// </summary>
        private readonly List<CSGetActiveCenterRes.CollectElementInfo> _element_info = new List<CSGetActiveCenterRes.CollectElementInfo>();

        private IExtension extensionObject;


        public CSGetActiveCenterRes()
        {
        }


        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }


        [ProtoMember(1, IsRequired = true, Name = @"RetCode", DataFormat = DataFormat.TwosComplement)]
        public int RetCode
        {
            get { return _RetCode; }
            set { _RetCode = value; }
        }

        [ProtoMember(2, Name = @"active_info_list", DataFormat = DataFormat.Default)]
        public List<CSGetActiveCenterRes.ActiveInfo> active_info_list
        {
            get { return _active_info_list; }
        }

        [ProtoMember(3, Name = @"element_info", DataFormat = DataFormat.Default)]
        public List<CSGetActiveCenterRes.CollectElementInfo> element_info
        {
            get { return _element_info; }
        }

        /// <summary>
        /// One entry of the activity center list: id, type, name and pos are required, while the
        /// two timestamps, label_type and rule are optional.
        /// </summary>
        [Serializable, ProtoContract(Name = @"ActiveInfo")]
        public class ActiveInfo : IExtensible
        {
            private int _id;

            private int _type;

            private string _name;

            private int _pos;

            /// <summary>
            /// The timestamps are 32-bit ints sent as varints; their unit and epoch are not set
            /// here.
            /// </summary>
            private int? _start_timestamp;

            private int? _end_timestamp;

            private int? _label_type;

            private string _rule;

            private IExtension extensionObject;


            public ActiveInfo()
            {
            }


            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            }


            [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
            public int id
            {
                get { return _id; }
                set { _id = value; }
            }


            [ProtoMember(2, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
            public int type
            {
                get { return _type; }
                set { _type = value; }
            }


            [ProtoMember(3, IsRequired = true, Name = @"name", DataFormat = DataFormat.Default)]
            public string name
            {
                get { return _name; }
                set { _name = value; }
            }


            [ProtoMember(4, IsRequired = true, Name = @"pos", DataFormat = DataFormat.TwosComplement)]
            public int pos
            {
                get { return _pos; }
                set { _pos = value; }
            }


            [ProtoMember(5, IsRequired = false, Name = @"start_timestamp", DataFormat = DataFormat.TwosComplement)]
            public int start_timestamp
            {
                // Reads as 0 when absent, so a missing start time and a start time of 0 look the
                // same unless start_timestampSpecified is checked.
                get { return _start_timestamp == null ? default(int) : _start_timestamp.Value; }
                set { _start_timestamp = value; }
            }

            [XmlIgnore]
            [Browsable(false)]
            public bool start_timestampSpecified
            {
                get { return _start_timestamp != null; }
                set {
                    if (value == (_start_timestamp == null))
                        _start_timestamp = value ? start_timestamp : (int?) null;
                }
            }
            private bool ShouldSerializestart_timestamp() { return start_timestampSpecified; }
            private void Resetstart_timestamp() { start_timestampSpecified = false; }


            [ProtoMember(6, IsRequired = false, Name = @"end_timestamp", DataFormat = DataFormat.TwosComplement)]
            public int end_timestamp
            {
                // Same as start_timestamp for tag 6; nothing here checks that the end comes after
                // the start.
                get { return _end_timestamp == null ? default(int) : _end_timestamp.Value; }
                set { _end_timestamp = value; }
            }

            [XmlIgnore]
            [Browsable(false)]
            public bool end_timestampSpecified
            {
                get { return _end_timestamp != null; }
                set {
                    if (value == (_end_timestamp == null))
                        _end_timestamp = value ? end_timestamp : (int?) null;
                }
            }
            private bool ShouldSerializeend_timestamp() { return end_timestampSpecified; }
            private void Resetend_timestamp() { end_timestampSpecified = false; }


            [ProtoMember(7, IsRequired = false, Name = @"label_type", DataFormat = DataFormat.TwosComplement)]
            public int label_type
            {
                // Reads as 0 when absent; check label_typeSpecified when 0 could be a real label
                // value.
                get { return _label_type == null ? default(int) : _label_type.Value; }
                set { _label_type = value; }
            }

            [XmlIgnore]
            [Browsable(false)]
            public bool label_typeSpecified
            {
                get { return _label_type != null; }
                set {
                    if (value == (_label_type == null))
                        _label_type = value ? label_type : (int?) null;
                }
            }
            private bool ShouldSerializelabel_type() { return label_typeSpecified; }
            private void Resetlabel_type() { label_typeSpecified = false; }


            [ProtoMember(8, IsRequired = false, Name = @"rule", DataFormat = DataFormat.Default)]
            public string rule
            {
                // Reads as "" when tag 8 is absent; ruleSpecified tells an absent rule from an
                // empty one.
                get { return _rule ?? ""; }
                set { _rule = value; }
            }

            [XmlIgnore]
            [Browsable(false)]
            public bool ruleSpecified
            {
                get { return _rule != null; }
                set {
                    if (value == (_rule == null))
                        _rule = value ? rule : null;
                }
            }
            private bool ShouldSerializerule() { return ruleSpecified; }
            private void Resetrule() { ruleSpecified = false; }
        }

        /// <summary>
        /// Entry of the element_info list; all three ints are required, so each is written even
        /// when 0, and none has a Specified flag.
        /// </summary>
        [Serializable, ProtoContract(Name = @"CollectElementInfo")]
        public class CollectElementInfo : IExtensible
        {
            private int _id;

            private int _type;

            private int _level_drop_type;

            private IExtension extensionObject;


            public CollectElementInfo()
            {
            }


            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            }


            [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
            public int id
            {
                get { return _id; }
                set { _id = value; }
            }


            [ProtoMember(2, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
            public int type
            {
                get { return _type; }
                set { _type = value; }
            }


            [ProtoMember(3, IsRequired = true, Name = @"level_drop_type", DataFormat = DataFormat.TwosComplement)]
            public int level_drop_type
            {
                get { return _level_drop_type; }
                set { _level_drop_type = value; }
            }
        }
    }

    /// <summary>
    /// Exchange request: required active_type and active_id, an optional reward_id, and the list of
    /// goods the caller claims to hold.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CSExchangeAwardReq")]
    public class CSExchangeAwardReq : IExtensible
    {
        private int _active_type;

        private int _active_id;

        private int? _reward_id;

        /// <summary>
        /// The caller fills this list with Add before encoding, since the property has no setter;
        /// if the list is empty, tag 4 is not written.
        /// </summary>
        private readonly List<GoodsInfo> _owned_goods_list = new List<GoodsInfo>();

        private IExtension extensionObject;


        public CSExchangeAwardReq()
        {
        }


        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }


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


        [ProtoMember(3, IsRequired = false, Name = @"reward_id", DataFormat = DataFormat.TwosComplement)]
        public int reward_id
        {
            // Reads as 0 when unset; reward_idSpecified shows whether tag 3 will be sent.
            get { return _reward_id == null ? default(int) : _reward_id.Value; }
            set { _reward_id = value; }
        }

        [XmlIgnore]
        [Browsable(false)]
        public bool reward_idSpecified
        {
            get { return _reward_id != null; }
            set {
                // Setting true on an unset reward_id stores 0 and sends it; setting false stops
                // tag 3 from being written.
                if (value == (_reward_id == null))
                    _reward_id = value ? reward_id : (int?) null;
            }
        }
        private bool ShouldSerializereward_id() { return reward_idSpecified; }
        private void Resetreward_id() { reward_idSpecified = false; }

        [ProtoMember(4, Name = @"owned_goods_list", DataFormat = DataFormat.Default)]
        public List<GoodsInfo> owned_goods_list
        {
            get { return _owned_goods_list; }
        }
    }

    /// <summary>
    /// Exchange result: a required status code, the goods given out, and optional remaining and
    /// total exchange counts.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CSExchangeAwardRes")]
    public class CSExchangeAwardRes : IExtensible
    {
        private int _RetCode;

        /// <summary>
        /// Get-only list that decoding fills from tag 2 entries; it starts empty rather than null.
        /// </summary>
        private readonly List<GoodsInfo> _exchange_goods_list = new List<GoodsInfo>();

        private int? _rest_exchange_num;

        private int? _total_exchange_num;

        private IExtension extensionObject;


        public CSExchangeAwardRes()
        {
        }


        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }


        [ProtoMember(1, IsRequired = true, Name = @"RetCode", DataFormat = DataFormat.TwosComplement)]
        public int RetCode
        {
            get { return _RetCode; }
            set { _RetCode = value; }
        }

        [ProtoMember(2, Name = @"exchange_goods_list", DataFormat = DataFormat.Default)]
        public List<GoodsInfo> exchange_goods_list
        {
            get { return _exchange_goods_list; }
        }


        [ProtoMember(3, IsRequired = false, Name = @"rest_exchange_num", DataFormat = DataFormat.TwosComplement)]
        public int rest_exchange_num
        {
            // Reads as 0 both when the count is absent and when it is truly 0;
            // rest_exchange_numSpecified separates the two.
            get { return _rest_exchange_num == null ? default(int) : _rest_exchange_num.Value; }
            set { _rest_exchange_num = value; }
        }

        [XmlIgnore]
        [Browsable(false)]
        public bool rest_exchange_numSpecified
        {
            get { return _rest_exchange_num != null; }
            set {
                // Matching states do nothing; switching from unset to set stores 0, and switching
                // back clears the field to null.
                if (value == (_rest_exchange_num == null))
                    _rest_exchange_num = value ? rest_exchange_num : (int?) null;
            }
        }
        private bool ShouldSerializerest_exchange_num() { return rest_exchange_numSpecified; }
        private void Resetrest_exchange_num() { rest_exchange_numSpecified = false; }


        [ProtoMember(4, IsRequired = false, Name = @"total_exchange_num", DataFormat = DataFormat.TwosComplement)]
        public int total_exchange_num
        {
            // Same pattern as rest_exchange_num for tag 4: 0 when absent, and any assignment marks
            // it present.
            get { return _total_exchange_num == null ? default(int) : _total_exchange_num.Value; }
            set { _total_exchange_num = value; }
        }

        [XmlIgnore]
        [Browsable(false)]
        public bool total_exchange_numSpecified
        {
            get { return _total_exchange_num != null; }
            set {
                if (value == (_total_exchange_num == null))
                    _total_exchange_num = value ? total_exchange_num : (int?) null;
            }
        }
        /// <summary>
        /// The serializer calls this to leave out tag 4 when total_exchange_num was never set; the
        /// Reset method clears it through the Specified setter.
        /// </summary>
        private bool ShouldSerializetotal_exchange_num() { return total_exchange_numSpecified; }
        private void Resettotal_exchange_num() { total_exchange_numSpecified = false; }
    }
}
