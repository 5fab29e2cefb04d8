namespace rallario {
  /// <summary>
  /// id counts the newcomer gifts from 1.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSQueryNovicePackageReq")]
  public class CSQueryNovicePackageReq : global::ProtoBuf.IExtensible {
    public CSQueryNovicePackageReq() {}
    
    private int _id;
    /// <summary>
    /// Example: the third newcomer gift is id 3, and no gift has id 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id {
      get { return _id; }
      set { _id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// delay is the wait in seconds since the previous gift before this one may be taken;
  /// next_delay is the wait of the gift after it, 0 when this is the last.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSQueryNovicePackageRes")]
  public class CSQueryNovicePackageRes : global::ProtoBuf.IExtensible {
    public CSQueryNovicePackageRes() {}
    
    /// <summary>
    /// Check RetCode before acting on delay or goods_list.
    /// </summary>
    private int _RetCode;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"RetCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int RetCode {
      get { return _RetCode; }
      set { _RetCode = value; }
    }
    private int _delay;
    /// <summary>
    /// Example: delay 3600 means this gift opens an hour after the previous one was taken.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"delay", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int delay {
      get { return _delay; }
      set { _delay = value; }
    }
    /// <summary>
    /// Read with delay: delay 0 and next_delay 600 mean this gift is ready now and the next one
    /// waits ten minutes.
    /// </summary>
    private int _next_delay;
    /// <summary>
    /// Start a countdown to the following gift only when this is above 0; 0 means nothing follows.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"next_delay", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int next_delay {
      get { return _next_delay; }
      set { _next_delay = value; }
    }
    /// <summary>
    /// The items inside this gift; get-only, so decoding fills it and it is never null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<GoodsInfo> _goods_list = new global::System.Collections.Generic.List<GoodsInfo>();
    [global::ProtoBuf.ProtoMember(4, Name=@"goods_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<GoodsInfo> goods_list {
      get { return _goods_list; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSGetSeverPackageReq")]
  public class CSGetSeverPackageReq : global::ProtoBuf.IExtensible {
    public CSGetSeverPackageReq() {}
    
    /// <summary>
    /// package_id and package_type together name a package, and the same pair goes into
    /// CSOpenSeverPackageReq.
    /// </summary>
    private int _package_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"package_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int package_id {
      get { return _package_id; }
      set { _package_id = value; }
    }
    private int _package_type;
    /// <summary>
    /// IsRequired makes this go out even when 0, so the server always receives an explicit type.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"package_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int package_type {
      get { return _package_type; }
      set { _package_type = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Unknown fields sent by the server are held here and survive re-serialization.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// What a package may hold; opening it yields one of goods_list.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSGetSeverPackageRes")]
  public class CSGetSeverPackageRes : global::ProtoBuf.IExtensible {
    public CSGetSeverPackageRes() {}
    
    private int _RetCode;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"RetCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int RetCode {
      get { return _RetCode; }
      set { _RetCode = value; }
    }
    private string _name = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name {
      get { return _name; }
      set { _name = value; }
    }
    /// <summary>
    /// desc is required like name, so an empty description still goes on the wire.
    /// </summary>
    private string _desc = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"desc", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string desc {
      get { return _desc; }
      set { _desc = value; }
    }
    private readonly global::System.Collections.Generic.List<GoodsInfo> _goods_list = new global::System.Collections.Generic.List<GoodsInfo>();
    /// <summary>
    /// Candidates only; the single item actually granted arrives later as
    /// CSOpenSeverPackageRes.reward.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"goods_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<GoodsInfo> goods_list {
      get { return _goods_list; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSOpenSeverPackageReq")]
  public class CSOpenSeverPackageReq : global::ProtoBuf.IExtensible {
    public CSOpenSeverPackageReq() {}
    
    private int _active_type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"active_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int active_type {
      get { return _active_type; }
      set { _active_type = value; }
    }
    private int _package_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"package_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int package_id {
      get { return _package_id; }
      set { _package_id = value; }
    }
    private int _package_type;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"package_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int package_type {
      get { return _package_type; }
      set { _package_type = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// reward is only sent with RetCode 0.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSOpenSeverPackageRes")]
  public class CSOpenSeverPackageRes : global::ProtoBuf.IExtensible {
    public CSOpenSeverPackageRes() {}
    
    private int _RetCode;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"RetCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int RetCode {
      get { return _RetCode; }
      set { _RetCode = value; }
    }
    /// <summary>
    /// Optional and null by default: a failed reply leaves it null, so test it before reading its
    /// goods fields.
    /// </summary>
    private GoodsInfo _reward = null;
    /// <summary>
    /// With DefaultValue(null) marking null as unset, protobuf-net writes nothing when no reward is
    /// set.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"reward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public GoodsInfo reward {
      get { return _reward; }
      set { _reward = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
