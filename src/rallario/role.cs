namespace rallario {
  /// <summary>
  /// Asks for a free random nickname; Sex is 1 for male and 0 for female.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSRandNameReq")]
  public class CSRandNameReq : global::ProtoBuf.IExtensible {
    public CSRandNameReq() {}
    
    private int _Sex;
    /// <summary>
    /// A plain int: any number is sent as is, and only 1 and 0 have a defined meaning.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Sex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Sex {
      get { return _Sex; }
      set { _Sex = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Name is empty unless RetCode is 0.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSRandNameRes")]
  public class CSRandNameRes : global::ProtoBuf.IExtensible {
    public CSRandNameRes() {}
    
    /// <summary>
    /// Check RetCode before using Name; the reply has the same shape on success and on refusal.
    /// </summary>
    private int _RetCode;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"RetCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int RetCode {
      get { return _RetCode; }
      set { _RetCode = value; }
    }
    private string _Name = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Name {
      get { return _Name; }
      set { _Name = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Carries only the name; the server assigns the Uid and returns it in RoleData.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSCreateRoleReq")]
  public class CSCreateRoleReq : global::ProtoBuf.IExtensible {
    public CSCreateRoleReq() {}
    
    private string _Name = "";
    /// <summary>
    /// Required, so even an empty name goes on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Name {
      get { return _Name; }
      set { _Name = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// The role as the server registered it; Uid is what the client keeps as its UID.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RoleData")]
  public class RoleData : global::ProtoBuf.IExtensible {
    public RoleData() {}
    
    /// <summary>
    /// Values up to 4294967295 fit, but copying one above 2147483647 into an int turns it negative.
    /// </summary>
    private uint _Uid;
    /// <summary>
    /// TwosComplement on a uint is an ordinary varint with no sign extension, so even the largest
    /// Uid takes at most five bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint Uid {
      get { return _Uid; }
      set { _Uid = value; }
    }
    private string _Name = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Name {
      get { return _Name; }
      set { _Name = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// RoleData is only sent with RetCode 0, so it reads null on a refusal.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSCreateRoleRes")]
  public class CSCreateRoleRes : global::ProtoBuf.IExtensible {
    public CSCreateRoleRes() {}
    
    private int _RetCode;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"RetCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int RetCode {
      get { return _RetCode; }
      set { _RetCode = value; }
    }
    private RoleData _RoleData = null;
    /// <summary>
    /// Optional with DefaultValue(null): when unset nothing is written, and the reader sees null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"RoleData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public RoleData RoleData {
      get { return _RoleData; }
      set { _RoleData = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Currency totals the server checks a role's later claims against.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CheatInfo")]
  public class CheatInfo : global::ProtoBuf.IExtensible {
    public CheatInfo() {}
    
    /// <summary>
    /// Unsigned balances: subtracting past zero in unchecked code wraps, so 5 - 10 becomes
    /// 4294967291.
    /// </summary>
    private uint _diamonds;
    /// <summary>
    /// Varint size grows with the amount: 100 takes one byte, 1000000 takes three.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"diamonds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint diamonds {
      get { return _diamonds; }
      set { _diamonds = value; }
    }
    private uint _gold;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint gold {
      get { return _gold; }
      set { _gold = value; }
    }
    private uint _consume_diamond;
    /// <summary>
    /// consume_diamond and consume_gold are spent totals sent alongside the current balances.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"consume_diamond", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint consume_diamond {
      get { return _consume_diamond; }
      set { _consume_diamond = value; }
    }
    private uint _consume_gold;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"consume_gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint consume_gold {
      get { return _consume_gold; }
      set { _consume_gold = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UploadRoleReq")]
  public class UploadRoleReq : global::ProtoBuf.IExtensible {
    public UploadRoleReq() {}
    
    /// <summary>
    /// When this is null nothing is written, which leaves UploadRoleReq with an empty body.
    /// </summary>
    private CheatInfo _cheat_info = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cheat_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CheatInfo cheat_info {
      get { return _cheat_info; }
      set { _cheat_info = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Unknown fields from the wire are stored here on demand and written back unchanged.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UploadRoleRes")]
  public class UploadRoleRes : global::ProtoBuf.IExtensible {
    public UploadRoleRes() {}
    
    private int _RetCode;
    /// <summary>
    /// UploadRoleRes carries only RetCode, so no corrected totals come back with it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"RetCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int RetCode {
      get { return _RetCode; }
      set { _RetCode = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Names the stored values wanted; each DataType member is also the DataID it comes back under.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSGetPlayerDataReq")]
  public class CSGetPlayerDataReq : global::ProtoBuf.IExtensible {
    public CSGetPlayerDataReq() {}
    
    private readonly global::System.Collections.Generic.List<CSGetPlayerDataReq.DataType> _data_type = new global::System.Collections.Generic.List<CSGetPlayerDataReq.DataType>();
    /// <summary>
    /// Repeated and unpacked: every entry is its own tag plus varint, and 8888 needs two varint
    /// bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"data_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<CSGetPlayerDataReq.DataType> data_type {
      get { return _data_type; }
    }
    /// <summary>
    /// protobuf-net writes the enum's number, so renaming a member keeps the wire format but
    /// changing 8888 breaks it.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"DataType")]
    public enum DataType {
      /// <summary>
      /// 8888 is also the DataID of its reply entry, so the honor value is the DataInfo with DataID
      /// 8888.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"EnmHonor")]
      EnmHonor = 8888
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// One DataInfo per requested type, in request order.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSGetPlayerDataRes")]
  public class CSGetPlayerDataRes : global::ProtoBuf.IExtensible {
    public CSGetPlayerDataRes() {}
    
    private int _RetCode;
    /// <summary>
    /// Read DataNum values only after RetCode reports success.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"RetCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int RetCode {
      get { return _RetCode; }
      set { _RetCode = value; }
    }
    /// <summary>
    /// Position follows the request; DataID confirms which value each entry holds.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CSGetPlayerDataRes.DataInfo> _data_list = new global::System.Collections.Generic.List<CSGetPlayerDataRes.DataInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"data_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CSGetPlayerDataRes.DataInfo> data_list {
      get { return _data_list; }
    }
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DataInfo")]
    public class DataInfo : global::ProtoBuf.IExtensible {
      /// <summary>
      /// Nested in CSGetPlayerDataRes, so outside it the type is named CSGetPlayerDataRes.DataInfo.
      /// </summary>
      public DataInfo() {}
      
      /// <summary>
      /// A plain int: comparing it with a DataType needs a cast, e.g. (int)DataType.EnmHonor equals
      /// 8888.
      /// </summary>
      private int _DataID;
      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"DataID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int DataID {
        get { return _DataID; }
        set { _DataID = value; }
      }
      private int _DataNum;
      [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"DataNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int DataNum {
        get { return _DataNum; }
        set { _DataNum = value; }
      }
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
