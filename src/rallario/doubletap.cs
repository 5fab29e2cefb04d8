/*
 * Defines the protobuf-net message contracts for the doubletap feature: a shared DoubletapReward
 * payload and request/response pairs for querying status, enrolling, reading the record, ending a
 * fight and claiming the reward. Requests named Req go one way and the matching Res messages come
 * back, each response starting with a required RetCode at tag 1. Three of the request types
 * declare no fields at all, so the message type alone carries their meaning. Required fields use
 * plain backing fields and are always written. Optional scalars use nullable fields with Specified
 * and ShouldSerialize members, so absent and zero stay distinct. Each class keeps unknown wire
 * fields in its own extension object.
 */
namespace rallario {
/// <summary>
/// Nested in the query, end-fight and get-reward responses, so a change to its tags changes all
/// three on the wire.
/// </summary>
[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DoubletapReward")]
  public class DoubletapReward : global::ProtoBuf.IExtensible
  {
    public DoubletapReward() {}
    
    /// <summary>
    /// Null marks the count as absent; the getter returns 0 in that case, and diamond_numSpecified
    /// says whether the 0 was actually sent.
    /// </summary>
    private int? _diamond_num;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"diamond_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int diamond_num
    {
      get { return _diamond_num ?? default(int); }
      set { _diamond_num = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool diamond_numSpecified {
      get { return _diamond_num != null; }
      // For example, on a fresh instance diamond_numSpecified = true stores 0 and makes the field
      // present, so it is then encoded; assigning diamond_numSpecified = false afterwards nulls
      // the field and drops it from the output.
      set { if(value == (_diamond_num== null)) _diamond_num = value ? this.diamond_num : (int?)null; }
    }
    /// <summary>
    /// Follows the ShouldSerialize naming pattern that protobuf-net finds by reflection, so an
    /// unset count produces no bytes for tag 1.
    /// </summary>
    private bool ShouldSerializediamond_num() { return this.diamond_numSpecified; }

    /// <summary>
    /// Clearing through the Specified setter sets the field back to null, not to 0, so after a
    /// reset the value is absent rather than zero.
    /// </summary>
    private void Resetdiamond_num() { this.diamond_numSpecified = false; }
    
    private int? _gold_num;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"gold_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int gold_num
    {
      get { return _gold_num ?? default(int); }
      set { _gold_num = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool gold_numSpecified {
      get { return _gold_num != null; }
      set { if(value == (_gold_num== null)) _gold_num = value ? this.gold_num : (int?)null; }
    }
    private bool ShouldSerializegold_num() { return this.gold_numSpecified; }

    private void Resetgold_num() { this.gold_numSpecified = false; }
    
    /// <summary>
    /// Repeated tag 3 is not marked packed, so each id is written as its own tagged varint; under
    /// TwosComplement a negative id takes ten bytes. The list instance is never replaced, and
    /// decoding appends to it.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _drop_id_list = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(3, Name=@"drop_id_list", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> drop_id_list
    {
        get { return _drop_id_list; }
    }
  
    /// <summary>
    /// Lazily created store for fields on the wire that this type does not declare; it stays null
    /// until protobuf-net requests it with createIfMissing.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Has no fields, so it encodes to zero bytes and only the message type it travels as tells the
  /// receiver what is asked.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSDoubletapQueryReq")]
  public class CSDoubletapQueryReq : global::ProtoBuf.IExtensible
  {
    public CSDoubletapQueryReq() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// is_enrol and enrol_num are required and always encoded, even when false or 0; total_num,
  /// win_num and enrol_way may be absent, and reward may be null.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSDoubletapQueryRes")]
  public class CSDoubletapQueryRes : global::ProtoBuf.IExtensible
  {
    public CSDoubletapQueryRes() {}
    
    /// <summary>
    /// Required, so it is written even when 0, and the caller can always read a result code from
    /// the decoded message.
    /// </summary>
    private int _RetCode;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"RetCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int RetCode
    {
      get { return _RetCode; }
      set { _RetCode = value; }
    }
    /// <summary>
    /// Required here, unlike in CSGetDoubletapRecordRes, so a decoded query response always carries
    /// an explicit true or false.
    /// </summary>
    private bool _is_enrol;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"is_enrol", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool is_enrol
    {
      get { return _is_enrol; }
      set { _is_enrol = value; }
    }
    private int _enrol_num;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"enrol_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int enrol_num
    {
      get { return _enrol_num; }
      set { _enrol_num = value; }
    }
    /// <summary>
    /// There is no Specified property for this field; a null reward is simply not written, and a
    /// decoded message without tag 4 leaves it null, so callers must check for null before reading
    /// counts or drop_id_list.
    /// </summary>
    private rallario.DoubletapReward _reward = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"reward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public rallario.DoubletapReward reward
    {
      get { return _reward; }
      set { _reward = value; }
    }
    /// <summary>
    /// Reads as 0 when absent; check total_numSpecified when a real 0 must be told apart from a
    /// missing count.
    /// </summary>
    private int? _total_num;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"total_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int total_num
    {
      get { return _total_num ?? default(int); }
      set { _total_num = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool total_numSpecified {
      get { return _total_num != null; }
      // If total_num was assigned 5, total_numSpecified = true leaves 5 untouched, because the
      // condition only passes when presence would actually change.
      set { if(value == (_total_num== null)) _total_num = value ? this.total_num : (int?)null; }
    }
    private bool ShouldSerializetotal_num() { return this.total_numSpecified; }

    private void Resettotal_num() { this.total_numSpecified = false; }
    
    private int? _win_num;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"win_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int win_num
    {
      get { return _win_num ?? default(int); }
      set { _win_num = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool win_numSpecified {
      get { return _win_num != null; }
      set { if(value == (_win_num== null)) _win_num = value ? this.win_num : (int?)null; }
    }
    private bool ShouldSerializewin_num() { return this.win_numSpecified; }

    private void Resetwin_num() { this.win_numSpecified = false; }
    
    private int? _enrol_way;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"enrol_way", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int enrol_way
    {
      get { return _enrol_way ?? default(int); }
      set { _enrol_way = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool enrol_waySpecified {
      get { return _enrol_way != null; }
      set { if(value == (_enrol_way== null)) _enrol_way = value ? this.enrol_way : (int?)null; }
    }
    private bool ShouldSerializeenrol_way() { return this.enrol_waySpecified; }

    private void Resetenrol_way() { this.enrol_waySpecified = false; }
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Both fields are required, so every enrol request carries the enrol flag and an enrol_way, even
  /// when they are false and 0.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSDoubletapEnrolReq")]
  public class CSDoubletapEnrolReq : global::ProtoBuf.IExtensible
  {
    public CSDoubletapEnrolReq() {}
    
    private bool _enrol;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"enrol", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool enrol
    {
      get { return _enrol; }
      set { _enrol = value; }
    }
    /// <summary>
    /// A plain int here, while the responses hold enrol_way as an optional nullable; a request
    /// therefore always sends a value, and 0 is sent as 0.
    /// </summary>
    private int _enrol_way;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"enrol_way", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int enrol_way
    {
      get { return _enrol_way; }
      set { _enrol_way = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Carries only the result code; any other data the sender puts on the wire ends up in the
  /// extension object.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSDoubletapEnrolRes")]
  public class CSDoubletapEnrolRes : global::ProtoBuf.IExtensible
  {
    public CSDoubletapEnrolRes() {}
    
    private int _RetCode;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"RetCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int RetCode
    {
      get { return _RetCode; }
      set { _RetCode = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Empty like the other field-less requests: the encoded body is zero bytes.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSGetDoubletapRecordReq")]
  public class CSGetDoubletapRecordReq : global::ProtoBuf.IExtensible
  {
    public CSGetDoubletapRecordReq() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSGetDoubletapRecordRes")]
  public class CSGetDoubletapRecordRes : global::ProtoBuf.IExtensible
  {
    public CSGetDoubletapRecordRes() {}
    
    private int _RetCode;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"RetCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int RetCode
    {
      get { return _RetCode; }
      set { _RetCode = value; }
    }
    /// <summary>
    /// Optional here, so a missing value reads as false; use is_enrolSpecified to tell "not sent"
    /// from an explicit false.
    /// </summary>
    private bool? _is_enrol;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"is_enrol", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool is_enrol
    {
      get { return _is_enrol ?? default(bool); }
      set { _is_enrol = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool is_enrolSpecified {
      get { return _is_enrol != null; }
      // With is_enrol unset, is_enrolSpecified = true stores false and marks it present, so an
      // explicit false is then encoded at tag 2.
      set { if(value == (_is_enrol== null)) _is_enrol = value ? this.is_enrol : (bool?)null; }
    }
    private bool ShouldSerializeis_enrol() { return this.is_enrolSpecified; }

    private void Resetis_enrol() { this.is_enrolSpecified = false; }
    
    private int? _total_num;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"total_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int total_num
    {
      get { return _total_num ?? default(int); }
      set { _total_num = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool total_numSpecified {
      get { return _total_num != null; }
      set { if(value == (_total_num== null)) _total_num = value ? this.total_num : (int?)null; }
    }
    private bool ShouldSerializetotal_num() { return this.total_numSpecified; }

    private void Resettotal_num() { this.total_numSpecified = false; }
    
    private int? _win_num;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"win_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int win_num
    {
      get { return _win_num ?? default(int); }
      set { _win_num = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool win_numSpecified {
      get { return _win_num != null; }
      set { if(value == (_win_num== null)) _win_num = value ? this.win_num : (int?)null; }
    }
    private bool ShouldSerializewin_num() { return this.win_numSpecified; }

    private void Resetwin_num() { this.win_numSpecified = false; }
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// The only field uses tag 2 and no tag 1 is declared, so a sender must write the outcome at tag
  /// 2; a field 1 received on the wire is kept in the extension object instead of being read.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSDoubletapEndFightReq")]
  public class CSDoubletapEndFightReq : global::ProtoBuf.IExtensible
  {
    public CSDoubletapEndFightReq() {}
    
    private bool _is_victory;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"is_victory", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool is_victory
    {
      get { return _is_victory; }
      set { _is_victory = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSDoubletapEndFightRes")]
  public class CSDoubletapEndFightRes : global::ProtoBuf.IExtensible
  {
    public CSDoubletapEndFightRes() {}
    
    private int _RetCode;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"RetCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int RetCode
    {
      get { return _RetCode; }
      set { _RetCode = value; }
    }
    /// <summary>
    /// Required at tag 2, so the response always states the fight outcome, even when it is false.
    /// </summary>
    private bool _is_victory;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"is_victory", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool is_victory
    {
      get { return _is_victory; }
      set { _is_victory = value; }
    }
    private int? _total_num;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"total_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int total_num
    {
      get { return _total_num ?? default(int); }
      set { _total_num = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool total_numSpecified {
      get { return _total_num != null; }
      set { if(value == (_total_num== null)) _total_num = value ? this.total_num : (int?)null; }
    }
    private bool ShouldSerializetotal_num() { return this.total_numSpecified; }

    private void Resettotal_num() { this.total_numSpecified = false; }
    
    private int? _win_num;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"win_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int win_num
    {
      get { return _win_num ?? default(int); }
      set { _win_num = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool win_numSpecified {
      get { return _win_num != null; }
      set { if(value == (_win_num== null)) _win_num = value ? this.win_num : (int?)null; }
    }
    private bool ShouldSerializewin_num() { return this.win_numSpecified; }

    private void Resetwin_num() { this.win_numSpecified = false; }
    
    /// <summary>
    /// Null when the message carries no tag 5; like the query response's reward, it has no presence
    /// flag besides the null check.
    /// </summary>
    private rallario.DoubletapReward _reward = null;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"reward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public rallario.DoubletapReward reward
    {
      get { return _reward; }
      set { _reward = value; }
    }
    /// <summary>
    /// Optional in this response while the enrol request requires it, so here a missing value reads
    /// as 0 and enrol_waySpecified is the only way to tell.
    /// </summary>
    private int? _enrol_way;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"enrol_way", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int enrol_way
    {
      get { return _enrol_way ?? default(int); }
      set { _enrol_way = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool enrol_waySpecified {
      get { return _enrol_way != null; }
      set { if(value == (_enrol_way== null)) _enrol_way = value ? this.enrol_way : (int?)null; }
    }
    private bool ShouldSerializeenrol_way() { return this.enrol_waySpecified; }

    private void Resetenrol_way() { this.enrol_waySpecified = false; }
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// No fields: a claim request is identified by its message type alone.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSDoubletapGetRewardReq")]
  public class CSDoubletapGetRewardReq : global::ProtoBuf.IExtensible
  {
    public CSDoubletapGetRewardReq() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSDoubletapGetRewardRes")]
  public class CSDoubletapGetRewardRes : global::ProtoBuf.IExtensible
  {
    public CSDoubletapGetRewardRes() {}
    
    private int _RetCode;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"RetCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int RetCode
    {
      get { return _RetCode; }
      set { _RetCode = value; }
    }
    /// <summary>
    /// Required here, unlike the optional counts in the query, record and end-fight responses, so
    /// both counts are always encoded, including 0.
    /// </summary>
    private int _total_num;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"total_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int total_num
    {
      get { return _total_num; }
      set { _total_num = value; }
    }
    private int _win_num;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"win_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int win_num
    {
      get { return _win_num; }
      set { _win_num = value; }
    }
    /// <summary>
    /// Same DoubletapReward type as the other responses but at tag 4 and under a different name;
    /// null means no reward was sent.
    /// </summary>
    private rallario.DoubletapReward _doubletap_reward = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"doubletap_reward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public rallario.DoubletapReward doubletap_reward
    {
      get { return _doubletap_reward; }
      set { _doubletap_reward = value; }
    }
    /// <summary>
    /// Each message class keeps its own extension store, so unknown fields are carried per instance
    /// and are not shared between messages.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
    
    
}
