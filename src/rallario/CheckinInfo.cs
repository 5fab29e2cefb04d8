/*
 * Defines a protocol-buffer message, serialized with protobuf-net, that carries a start and end
 * time stamp, a rule string, a repeated list of CheckinGoodsInfo messages and an active id. Each
 * optional scalar keeps a nullable backing field, so the class can tell "never set" apart from
 * "set to the default". The matching Specified property and the ShouldSerialize method read that
 * presence, so an unset field is left out of the encoded bytes. Fields the contract does not
 * declare are kept in the extension object, so they survive a decode and re-encode.
 */
namespace rallario {
[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CheckinInfo")]
  public class CheckinInfo : global::ProtoBuf.IExtensible
  {
    public CheckinInfo() {}
    
    /// <summary>
    /// Null means the field was never set or was not present on the wire; the public getter hides
    /// this by returning 0, so read start_time_stampSpecified to tell a real 0 from an absent
    /// value.
    /// </summary>
    private uint? _start_time_stamp;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"start_time_stamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint start_time_stamp
    {
      get { return _start_time_stamp ?? default(uint); }
      set { _start_time_stamp = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool start_time_stampSpecified {
      get { return _start_time_stamp != null; }
      // Only a change of presence writes the field: with the field unset, setting true stores the
      // getter's value, 0, and marks it present; setting false on a present field clears it to
      // null; setting true again on a present field keeps its current value.
      set { if(value == (_start_time_stamp== null)) _start_time_stamp = value ? this.start_time_stamp : (uint?)null; }
    }
    /// <summary>
    /// Returns the presence flag, so a field assigned 0 is still written while a never-assigned one
    /// is skipped.
    /// </summary>
    private bool ShouldSerializestart_time_stamp() { return this.start_time_stampSpecified; }

    private void Resetstart_time_stamp() { this.start_time_stampSpecified = false; }
    
    private uint? _end_time_stamp;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"end_time_stamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint end_time_stamp
    {
      get { return _end_time_stamp ?? default(uint); }
      set { _end_time_stamp = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool end_time_stampSpecified {
      get { return _end_time_stamp != null; }
      set { if(value == (_end_time_stamp== null)) _end_time_stamp = value ? this.end_time_stamp : (uint?)null; }
    }
    private bool ShouldSerializeend_time_stamp() { return this.end_time_stampSpecified; }

    private void Resetend_time_stamp() { this.end_time_stampSpecified = false; }
    
    private string _rule;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"rule", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string rule
    {
      // Readers never get null: an absent rule reads as an empty string, while ruleSpecified stays
      // false; assigning null clears presence again.
      get { return _rule ?? string.Empty; }
      set { _rule = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool ruleSpecified {
      get { return _rule != null; }
      set { if(value == (_rule== null)) _rule = value ? this.rule: null; }
    }
    private bool ShouldSerializerule() { return this.ruleSpecified; }

    private void Resetrule() { this.ruleSpecified = false; }
    
    /// <summary>
    /// The list is readonly and has no setter, so decoding adds items to this same instance, and
    /// callers add or clear items instead of replacing it; an empty list writes nothing for tag 4.
    /// </summary>
    private readonly global::System.Collections.Generic.List<rallario.CheckinGoodsInfo> _checkin_goods_info_list = new global::System.Collections.Generic.List<rallario.CheckinGoodsInfo>();
    [global::ProtoBuf.ProtoMember(4, Name=@"checkin_goods_info_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<rallario.CheckinGoodsInfo> checkin_goods_info_list
    {
        get { return _checkin_goods_info_list; }
    }

    private int? _active_id;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"active_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int active_id
    {
      get { return _active_id ?? default(int); }
      set { _active_id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool active_idSpecified {
      get { return _active_id != null; }
      set { if(value == (_active_id== null)) _active_id = value ? this.active_id : (int?)null; }
    }
    private bool ShouldSerializeactive_id() { return this.active_idSpecified; }

    private void Resetactive_id() { this.active_idSpecified = false; }
    
    /// <summary>
    /// Created only when protobuf-net asks with createIfMissing true, and holds any fields read
    /// from the wire that this class does not declare.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
