namespace rallario {
  /// <summary>
  /// A pay point is offered only while its state is 1.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ChargingPointInfo")]
  public class ChargingPointInfo : global::ProtoBuf.IExtensible {
    public ChargingPointInfo() {}
    
    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// Defaults to 0, so a point never filled in reads as not offered.
    /// </summary>
    private int _state;
    /// <summary>
    /// Any value other than 1, such as 0 or 2, hides the point.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int state {
      get { return _state; }
      set { _state = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Has no fields, so the request is the empty message and encodes as zero bytes.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSGetChargingPointReq")]
  public class CSGetChargingPointReq : global::ProtoBuf.IExtensible {
    public CSGetChargingPointReq() {}
    
    /// <summary>
    /// Even with no declared fields, unknown ones sent by the server are kept through this store.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSGetChargingPointRes")]
  public class CSGetChargingPointRes : global::ProtoBuf.IExtensible {
    public CSGetChargingPointRes() {}
    
    private int _RetCode;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"RetCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int RetCode {
      get { return _RetCode; }
      set { _RetCode = value; }
    }
    /// <summary>
    /// One entry per pay point in the reply; an empty list decodes as empty, never null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ChargingPointInfo> _charging_point_info_list = new global::System.Collections.Generic.List<ChargingPointInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"charging_point_info_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ChargingPointInfo> charging_point_info_list {
      get { return _charging_point_info_list; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
