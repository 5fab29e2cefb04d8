/*
 * Defines protobuf-net message contracts: request and response pairs for ranking queries, score
 * upload, a "my rank" query and server time, plus a box-query response. ProtoMember maps each
 * property to a numbered wire field, and the serializer matches fields by those numbers, so the
 * numbers rather than the property names decide compatibility. Required scalars use plain backing
 * fields. Optional ones use nullable backing fields with a Specified property and
 * ShouldSerialize/Reset hooks that decide whether the field is written. Repeated fields are
 * read-only lists filled in place, and each class keeps a private extension object so unrecognised
 * fields survive a read and re-write.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace rallario
{
    /// <summary>
    /// Response carrying a return code and a list of boxes; each BoxInfo in turn carries its own
    /// list of GoodsInfo, giving a two-level nesting on the wire.
    /// </summary>
    [global::System.Serializable, ProtoBuf.ProtoContract(Name = @"CSQueryScuffleBoxRes")]
    public class CSQueryScuffleBoxRes : global::ProtoBuf.IExtensible
    {
        public CSQueryScuffleBoxRes() {}
		
        private int _RetCode;
        /// <summary>
        /// IsRequired makes the serializer write this field even when it holds 0, and
        /// TwosComplement is plain varint encoding, so a negative code costs ten bytes on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"RetCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int RetCode
        {
            get { return _RetCode; }
            set { _RetCode = value; }
        }
        /// <summary>
        /// The list has no setter: deserializing appends into this existing instance, and callers
        /// add items rather than assign a new list. An empty list writes nothing for field 2.
        /// </summary>
        private readonly global::System.Collections.Generic.List<CSQueryScuffleBoxRes.BoxInfo> _box_info_list = new global::System.Collections.Generic.List<CSQueryScuffleBoxRes.BoxInfo>();
        [global::ProtoBuf.ProtoMember(2, Name=@"box_info_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<CSQueryScuffleBoxRes.BoxInfo> box_info_list
        {
            get { return _box_info_list; }
        }

        /// <summary>
        /// Nested under CSQueryScuffleBoxRes, so code outside refers to it as
        /// CSQueryScuffleBoxRes.GoodsInfo; all three fields are required and are always written,
        /// zeros included.
        /// </summary>
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GoodsInfo")]
        public class GoodsInfo : global::ProtoBuf.IExtensible
        {
            public GoodsInfo() {}
		
            private int _goods_id;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"goods_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int goods_id
            {
                get { return _goods_id; }
                set { _goods_id = value; }
            }
            private int _goods_type;
            [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"goods_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int goods_type
            {
                get { return _goods_type; }
                set { _goods_type = value; }
            }
            private int _goods_num;
            [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"goods_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int goods_num
            {
                get { return _goods_num; }
                set { _goods_num = value; }
            }
            /// <summary>
            /// Lazily holds wire fields this contract does not declare, so they are kept when the
            /// object is read and then re-serialized; it stays null until GetExtensionObject is
            /// called with createIfMissing true.
            /// </summary>
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        /// <summary>
        /// One entry of box_info_list: three required integers followed by a repeated field 4 of
        /// GoodsInfo.
        /// </summary>
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BoxInfo")]
        public class BoxInfo : global::ProtoBuf.IExtensible
        {
            public BoxInfo() {}
		
            private int _box_order;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"box_order", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int box_order
            {
                get { return _box_order; }
                set { _box_order = value; }
            }
            private int _state;
            [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int state
            {
                get { return _state; }
                set { _state = value; }
            }
            private int _kill_num;
            [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"kill_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int kill_num
            {
                get { return _kill_num; }
                set { _kill_num = value; }
            }
            /// <summary>
            /// Repeated field 4, read-only like box_info_list, so nested goods are added to this
            /// list in place.
            /// </summary>
            private readonly global::System.Collections.Generic.List<CSQueryScuffleBoxRes.GoodsInfo> _goods_info_list = new global::System.Collections.Generic.List<CSQueryScuffleBoxRes.GoodsInfo>();
            [global::ProtoBuf.ProtoMember(4, Name=@"goods_info_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::System.Collections.Generic.List<CSQueryScuffleBoxRes.GoodsInfo> goods_info_list
            {
                get { return _goods_info_list; }
            }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    /// <summary>
    /// Shared record type used by CSQueryRankRes (my_rank and query_rank_list) and by
    /// CSQueryMyRankRes.MyRankInfo. Fields 1–3 are required, and fields 4–7 are optional and follow
    /// the nullable-plus-Specified pattern.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RankInfo")]
    public class RankInfo : global::ProtoBuf.IExtensible
    {
        public RankInfo() {}
		
        private string _name;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        private int _rank;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int rank
        {
            get { return _rank; }
            set { _rank = value; }
        }
        private int _score;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int score
        {
            get { return _score; }
            set { _score = value; }
        }
        /// <summary>
        /// Null in the backing field means "absent on the wire"; any value, including 0, means
        /// present and is written.
        /// </summary>
        private int? _wave_num;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"wave_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int wave_num
        {
            // Reading an absent field yields 0, which looks the same as an explicit 0, so check
            // wave_numSpecified when the difference matters.
            get { return _wave_num ?? default(int); }
            set { _wave_num = value; }
        }
        /// <summary>
        /// XmlIgnore keeps this flag out of XML output and Browsable(false) hides it from property
        /// grids; it exists only to expose and control presence of the optional field.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool wave_numSpecified
        {
            get { return _wave_num != null; }
            // The assignment runs only when the requested state differs from the current one.
            // Example: with _wave_num null, setting true gives true == true, so _wave_num becomes
            // this.wave_num, which is 0. With _wave_num 5, setting false gives false == false, so
            // it becomes null. With _wave_num 5, setting true gives true == false, so nothing
            // changes and 5 is kept.
            set { if (value == (_wave_num == null)) _wave_num = value ? this.wave_num : (int?)null; }
        }
        /// <summary>
        /// protobuf-net calls ShouldSerializeX to decide whether to write field X and ResetX to
        /// clear it; Reset routes through the Specified setter, so it sets the backing field to
        /// null.
        /// </summary>
        private bool ShouldSerializewave_num() { return wave_numSpecified; }
        private void Resetwave_num() { wave_numSpecified = false; }

        /// <summary>
        /// Field 5, same presence rules as wave_num: assigning any value marks it present, and the
        /// getter returns 0 when absent.
        /// </summary>
        private int? _win_rate;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"win_rate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int win_rate
        {
            get { return _win_rate ?? default(int); }
            set { _win_rate = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool win_rateSpecified
        {
            get { return _win_rate != null; }
            set { if (value == (_win_rate == null)) _win_rate = value ? this.win_rate : (int?)null; }
        }
        private bool ShouldSerializewin_rate() { return win_rateSpecified; }
        private void Resetwin_rate() { win_rateSpecified = false; }

        /// <summary>
        /// Field 6, optional with the same nullable pattern; clear it with fight_numSpecified =
        /// false rather than assigning 0, because 0 would still be written.
        /// </summary>
        private int? _fight_num;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"fight_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int fight_num
        {
            get { return _fight_num ?? default(int); }
            set { _fight_num = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool fight_numSpecified
        {
            get { return _fight_num != null; }
            set { if (value == (_fight_num == null)) _fight_num = value ? this.fight_num : (int?)null; }
        }
        private bool ShouldSerializefight_num() { return fight_numSpecified; }
        private void Resetfight_num() { fight_numSpecified = false; }

        /// <summary>
        /// Field 7, optional and handled the same way as the other three optional fields above.
        /// </summary>
        private int? _mvp_num;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"mvp_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int mvp_num
        {
            get { return _mvp_num ?? default(int); }
            set { _mvp_num = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool mvp_numSpecified
        {
            get { return _mvp_num != null; }
            set { if (value == (_mvp_num == null)) _mvp_num = value ? this.mvp_num : (int?)null; }
        }
        private bool ShouldSerializemvp_num() { return mvp_numSpecified; }
        private void Resetmvp_num() { mvp_numSpecified = false; }
        /// <summary>
        /// Each contract keeps its own extension store; nested and outer classes do not share one.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

        /// <summary>
        /// Request with three required integers and an optional rank_id. The shown code does not
        /// check how start relates to end; it just carries both values.
        /// </summary>
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSQueryRankReq")]
        public class CSQueryRankReq : global::ProtoBuf.IExtensible
        {
            public CSQueryRankReq() {}
		
            private int _rank_type;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rank_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int rank_type
            {
                get { return _rank_type; }
                set { _rank_type = value; }
            }
            private int _start;
            [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"start", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int start
            {
                get { return _start; }
                set { _start = value; }
            }
            private int _end;
            [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"end", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int end
            {
                get { return _end; }
                set { _end = value; }
            }
            /// <summary>
            /// Optional field 4, written only after rank_id has been assigned or rank_idSpecified
            /// set to true.
            /// </summary>
            private int? _rank_id;
            [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"rank_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int rank_id
            {
                get { return _rank_id ?? default(int); }
                set { _rank_id = value; }
            }
            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool rank_idSpecified
            {
                get { return _rank_id != null; }
                set { if (value == (_rank_id == null)) _rank_id = value ? this.rank_id : (int?)null; }
            }
            private bool ShouldSerializerank_id() { return rank_idSpecified; }
            private void Resetrank_id() { rank_idSpecified = false; }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    
        /// <summary>
        /// Response echoing rank_type, with an optional rank_name, an optional single RankInfo in
        /// my_rank, and a repeated list of RankInfo entries.
        /// </summary>
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSQueryRankRes")]
        public class CSQueryRankRes : global::ProtoBuf.IExtensible
        {
            public CSQueryRankRes() {}
		
            private int _RetCode;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"RetCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int RetCode
            {
                get { return _RetCode; }
                set { _RetCode = value; }
            }
            private int _rank_type;
            [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"rank_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int rank_type
            {
                get { return _rank_type; }
                set { _rank_type = value; }
            }
            /// <summary>
            /// Optional string: a null backing field means absent, and the setter accepts null to
            /// clear it.
            /// </summary>
            private string _rank_name;
            [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"rank_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string rank_name
            {
                // Returns a non-null fallback when unset, so callers never get null here; use
                // rank_nameSpecified to tell "not sent" from a sent value.
                get { return _rank_name ?? ""; }
                set { _rank_name = value; }
            }
            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool rank_nameSpecified
            {
                get { return _rank_name != null; }
                // Same toggle rule as the integer fields. Setting true on an absent name stores
                // the fallback string, so the field is then written.
                set { if (value == (_rank_name == null)) _rank_name = value ? this.rank_name : null; }
            }
            private bool ShouldSerializerank_name() { return rank_nameSpecified; }
            private void Resetrank_name() { rank_nameSpecified = false; }

            /// <summary>
            /// Optional message field with no Specified flag: presence is simply whether the
            /// reference is null, which DefaultValue(null) also states for the serializer.
            /// </summary>
            private RankInfo _my_rank;
            [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"my_rank", DataFormat = global::ProtoBuf.DataFormat.Default)]
            [global::System.ComponentModel.DefaultValue((string)null)]
            public RankInfo my_rank
            {
                get { return _my_rank; }
                set { _my_rank = value; }
            }
            /// <summary>
            /// Repeated field 5 of RankInfo, filled in place like the other read-only lists; the
            /// order of entries is kept as read from the wire.
            /// </summary>
            private readonly global::System.Collections.Generic.List<RankInfo> _query_rank_list = new global::System.Collections.Generic.List<RankInfo>();
            [global::ProtoBuf.ProtoMember(5, Name=@"query_rank_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::System.Collections.Generic.List<RankInfo> query_rank_list
            {
                get { return _query_rank_list; }
            }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    
        /// <summary>
        /// Request carrying a required rank_type and score, plus an optional wave_num that is
        /// written only once it has been set.
        /// </summary>
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSUploadScoreReq")]
        public class CSUploadScoreReq : global::ProtoBuf.IExtensible
        {
            public CSUploadScoreReq() {}
		
            private int _rank_type;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rank_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int rank_type
            {
                get { return _rank_type; }
                set { _rank_type = value; }
            }
            private int _score;
            [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int score
            {
                get { return _score; }
                set { _score = value; }
            }
            /// <summary>
            /// Optional field 3, with the same nullable/Specified/ShouldSerialize/Reset pattern as
            /// RankInfo.wave_num.
            /// </summary>
            private int? _wave_num;
            [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"wave_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int wave_num
            {
                get { return _wave_num ?? default(int); }
                set { _wave_num = value; }
            }
            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool wave_numSpecified
            {
                get { return _wave_num != null; }
                set { if (value == (_wave_num == null)) _wave_num = value ? this.wave_num : (int?)null; }
            }
            private bool ShouldSerializewave_num() { return wave_numSpecified; }
            private void Resetwave_num() { wave_numSpecified = false; }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    
        /// <summary>
        /// Response with only the required return code, which is always written even when 0.
        /// </summary>
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSUploadScoreRes")]
        public class CSUploadScoreRes : global::ProtoBuf.IExtensible
        {
            public CSUploadScoreRes() {}
		
            private int _RetCode;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"RetCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int RetCode
            {
                get { return _RetCode; }
                set { _RetCode = value; }
            }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    
        /// <summary>
        /// Request whose only content is a repeated list of rank types; an empty list serializes to
        /// an empty message.
        /// </summary>
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSQueryMyRankReq")]
        public class CSQueryMyRankReq : global::ProtoBuf.IExtensible
        {
            public CSQueryMyRankReq() {}
		
            /// <summary>
            /// Not marked IsPacked, so each integer is written as its own tagged field 1 rather
            /// than one packed block.
            /// </summary>
            private readonly global::System.Collections.Generic.List<int> _rank_type = new global::System.Collections.Generic.List<int>();
            [global::ProtoBuf.ProtoMember(1, Name=@"rank_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public global::System.Collections.Generic.List<int> rank_type
            {
                get { return _rank_type; }
            }
  
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    
        /// <summary>
        /// Response with a return code and a list pairing each rank type with a RankInfo.
        /// </summary>
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSQueryMyRankRes")]
        public class CSQueryMyRankRes : global::ProtoBuf.IExtensible
        {
            public CSQueryMyRankRes() {}
		
            private int _RetCode;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"RetCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int RetCode
            {
                get { return _RetCode; }
                set { _RetCode = value; }
            }
            /// <summary>
            /// Repeated field 2, read-only and appended to during deserialization.
            /// </summary>
            private readonly global::System.Collections.Generic.List<CSQueryMyRankRes.MyRankInfo> _my_rank_info = new global::System.Collections.Generic.List<CSQueryMyRankRes.MyRankInfo>();
            [global::ProtoBuf.ProtoMember(2, Name=@"my_rank_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::System.Collections.Generic.List<CSQueryMyRankRes.MyRankInfo> my_rank_info
            {
                get { return _my_rank_info; }
            }
    
          /// <summary>
          /// Nested under CSQueryMyRankRes. Both fields are required, and rank_info is a reference
          /// that callers must assign before serializing, since the constructor leaves it null.
          /// </summary>
          [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MyRankInfo")]
          public class MyRankInfo : global::ProtoBuf.IExtensible
          {
            public MyRankInfo() {}
                
              private int _rank_type;
              [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rank_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
              public int rank_type
              {
                  get { return _rank_type; }
                  set { _rank_type = value; }
              }
              private RankInfo _rank_info;
              [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"rank_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
              public RankInfo rank_info
              {
                  get { return _rank_info; }
                  set { _rank_info = value; }
              }
              private IExtension extensionObject;
              IExtension IExtensible.GetExtensionObject(bool createIfMissing)
              { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
          }
		      /// <summary>
		      /// Belongs to CSQueryMyRankRes itself, not to the nested MyRankInfo above it, which
		      /// has its own extensionObject.
		      /// </summary>
		      private IExtension extensionObject;
              IExtension IExtensible.GetExtensionObject(bool createIfMissing)
              { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Declares no fields, so an instance serializes to an empty message unless extension data has
    /// been attached.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetServerTimeReq")]
    public class GetServerTimeReq : global::ProtoBuf.IExtensible
    {
      public GetServerTimeReq() {}
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
      
    /// <summary>
    /// Response with a required return code and an optional unsigned timestamp value.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetServerTimeRes")]
    public class GetServerTimeRes : global::ProtoBuf.IExtensible
    {
      public GetServerTimeRes() {}
        
      private int _RetCode;
      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"RetCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int RetCode
      {
        get { return _RetCode; }
        set { _RetCode = value; }
      }
      /// <summary>
      /// Optional uint32 field 2. TwosComplement with uint gives a plain varint covering 0 to
      /// 4294967295, and null in the backing field means absent.
      /// </summary>
      private uint? _cur_timestamp_ins;
      [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"cur_timestamp_ins", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public uint cur_timestamp_ins
      {
        // Absent reads as 0. Check cur_timestamp_insSpecified before treating the value as a real
        // timestamp.
        get { return _cur_timestamp_ins ?? default(uint); }
        set { _cur_timestamp_ins = value; }
      }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool cur_timestamp_insSpecified
      {
        get { return _cur_timestamp_ins != null; }
        set { if (value == (_cur_timestamp_ins == null)) _cur_timestamp_ins = value ? this.cur_timestamp_ins : (uint?)null; }
      }
      /// <summary>
      /// Hooks used by the serializer to decide whether to write field 2 and to clear it, mirroring
      /// the other optional fields.
      /// </summary>
      private bool ShouldSerializecur_timestamp_ins() { return cur_timestamp_insSpecified; }
      private void Resetcur_timestamp_ins() { cur_timestamp_insSpecified = false; }
      /// <summary>
      /// Per-instance store for unrecognised fields, created only on demand.
      /// </summary>
      private IExtension extensionObject;
      IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
