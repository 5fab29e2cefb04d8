/*
 * protobuf-net messages for a rank activity: PvpRankActiveInfo carries a required state, an
 * optional rank id, two optional time stamps and two optional rule strings, plus a list of
 * RewardInfo entries, each pairing start_num and end_num with a list of GoodsInfo. Optional fields
 * use nullable backing fields with Specified, ShouldSerialize and Reset members so absence
 * survives a round trip. Repeated fields are get-only lists created with the object, which the
 * deserializer fills in place. Each class keeps fields it does not declare in its own extension
 * object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace rallario{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PvpRankActiveInfo")]
  public class PvpRankActiveInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Only _state is a plain field; the others are nullable or null strings so an absent value can
    /// be told apart from 0 or an empty string.
    /// </summary>
    private int _state;
    private int? _rank_id = null;
    private uint? _start_time_stamp = null;
    private uint? _end_time_stamp = null;
    
    /// <summary>
    /// String fields use null for absent; their getters return an empty string in that case.
    /// </summary>
    private string _rule = null;
    private string _reward_rule = null;
    /// <summary>
    /// Readonly and created here, so reward_info is never null and has no setter; callers and the
    /// deserializer add to this same list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PvpRankActiveInfo.RewardInfo> _reward_info = new global::System.Collections.Generic.List<PvpRankActiveInfo.RewardInfo>();
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Pairs the required ints start_num and end_num with a goods list; the class stores both
    /// numbers as given and does not order or check them against each other.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RewardInfo")]
    public class RewardInfo : global::ProtoBuf.IExtensible
    {
      private int _start_num;
      private int _end_num;
      /// <summary>
      /// Same get-only list pattern as reward_info, so goods_list is never null and starts empty.
      /// </summary>
      private readonly global::System.Collections.Generic.List<rallario.GoodsInfo> _goods_list = new global::System.Collections.Generic.List<rallario.GoodsInfo>();
      private global::ProtoBuf.IExtension extensionObject;

      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"start_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int start_num
      {
        get { return _start_num; }
        set { _start_num = value; }
      }

      [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"end_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int end_num
      {
        get { return _end_num; }
        set { _end_num = value; }
      }

      [global::ProtoBuf.ProtoMember(3, Name=@"goods_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public global::System.Collections.Generic.List<rallario.GoodsInfo> goods_list
      {
        get { return _goods_list; }
      }

      IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Required with a plain backing field and no Specified flag, so it is written on every
    /// serialize, 0 included.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int state
    {
      get { return _state; }
      set { _state = value; }
    }
    /// <summary>
    /// Tag 2 is not declared in this class, so a value sent under it maps to no property and is
    /// kept in the extension object.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"rank_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
      set
      {
        // With _rank_id null, setting true stores 0 and makes the field present; with it set,
        // setting false clears it; a request matching the current state does nothing.
        if (value == (_rank_id == null)) _rank_id = value ? this.rank_id : (int?)null;
      }
    }
    private bool ShouldSerializerank_id() { return rank_idSpecified; }
    private void Resetrank_id() { rank_idSpecified = false; }

    /// <summary>
    /// A uint carried with TwosComplement format; absent reads as 0, so start_time_stampSpecified
    /// is the only presence test.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"start_time_stamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint start_time_stamp
    {
      get { return _start_time_stamp ?? default(uint); }
      set { _start_time_stamp = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool start_time_stampSpecified
    {
      get { return _start_time_stamp != null; }
      set
      {
        // Setting true on an absent stamp stores 0 and marks it present; setting false on a
        // present stamp clears it; any other request leaves it unchanged.
        if (value == (_start_time_stamp == null)) _start_time_stamp = value ? this.start_time_stamp : (uint?)null;
      }
    }
    private bool ShouldSerializestart_time_stamp() { return start_time_stampSpecified; }
    private void Resetstart_time_stamp() { start_time_stampSpecified = false; }

    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"end_time_stamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint end_time_stamp
    {
      get { return _end_time_stamp ?? default(uint); }
      set { _end_time_stamp = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool end_time_stampSpecified
    {
      get { return _end_time_stamp != null; }
      set
      {
        if (value == (_end_time_stamp == null)) _end_time_stamp = value ? this.end_time_stamp : (uint?)null;
      }
    }
    private bool ShouldSerializeend_time_stamp() { return end_time_stampSpecified; }
    private void Resetend_time_stamp() { end_time_stampSpecified = false; }

    /// <summary>
    /// Absent reads as an empty string, so an explicitly empty rule is told apart from a missing
    /// one only through ruleSpecified.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"rule", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string rule
    {
      get { return _rule ?? ""; }
      set { _rule = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool ruleSpecified
    {
      get { return _rule != null; }
      set
      {
        // Setting true on an absent rule stores the getter's empty string, which then counts as
        // present and is written on serialize.
        if (value == (_rule == null)) _rule = value ? this.rule : (string)null;
      }
    }
    private bool ShouldSerializerule() { return ruleSpecified; }
    private void Resetrule() { ruleSpecified = false; }

    /// <summary>
    /// Same null-means-absent pattern as rule, with its own Specified, ShouldSerialize and Reset
    /// members.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"reward_rule", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string reward_rule
    {
      get { return _reward_rule ?? ""; }
      set { _reward_rule = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool reward_ruleSpecified
    {
      get { return _reward_rule != null; }
      set
      {
        if (value == (_reward_rule == null)) _reward_rule = value ? this.reward_rule : (string)null;
      }
    }
    private bool ShouldSerializereward_rule() { return reward_ruleSpecified; }
    private void Resetreward_rule() { reward_ruleSpecified = false; }

    /// <summary>
    /// Repeated field with no ShouldSerialize method; an empty list writes no entries for tag 8.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, Name=@"reward_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PvpRankActiveInfo.RewardInfo> reward_info
    {
      get { return _reward_info; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  /// <summary>
  /// Three required ints with plain backing fields, so each instance writes all three on serialize,
  /// zeros included, and none has a presence flag.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GoodsInfo")]
  public class GoodsInfo : global::ProtoBuf.IExtensible
  {
    private int _goods_type;
    private int _goods_id;
    private int _goods_num;
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"goods_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int goods_type
    {
      get { return _goods_type; }
      set { _goods_type = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"goods_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int goods_id
    {
      get { return _goods_id; }
      set { _goods_id = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"goods_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int goods_num
    {
      get { return _goods_num; }
      set { _goods_num = value; }
    }

    /// <summary>
    /// Each goods entry keeps undeclared fields in its own extension object, separate from those of
    /// the RewardInfo that holds it.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);

  }
}
