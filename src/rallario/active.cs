namespace rallario {
  /// <summary>
  /// The reward of one check-in day; days counts from 1.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CheckinGoodsInfo")]
  public class CheckinGoodsInfo : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Field initialisers below run before decoding, so an absent field keeps its initial value.
    /// </summary>
    public CheckinGoodsInfo() {}
    
    private int _days;
    /// <summary>
    /// IsRequired fields are written even when zero, so days 0 still appears on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"days", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int days {
      get { return _days; }
      set { _days = value; }
    }
    /// <summary>
    /// Get-only: the decoder appends into this list, so it is never null and an absent field leaves
    /// it empty.
    /// </summary>
    private readonly global::System.Collections.Generic.List<GoodsInfo> _goods_info_list = new global::System.Collections.Generic.List<GoodsInfo>();
    /// <summary>
    /// Repeated fields carry no IsRequired; an empty list writes no bytes at all.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"goods_info_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<GoodsInfo> goods_info_list {
      get { return _goods_info_list; }
    }
    /// <summary>
    /// Unknown fields from the wire are kept here, allocated on first need, and written back on
    /// re-serialization.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// One tier: the goods paid out once money (yuan) has been spent during the event.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RechargeRewardInfo")]
  public class RechargeRewardInfo : global::ProtoBuf.IExtensible {
    public RechargeRewardInfo() {}
    
    /// <summary>
    /// money is a threshold in whole yuan; for example, 30 means the tier pays once 30 yuan has
    /// been spent.
    /// </summary>
    private int _money;
    /// <summary>
    /// A plain varint: non-negative amounts under 128 take one byte, and a negative amount would
    /// take ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int money {
      get { return _money; }
      set { _money = value; }
    }
    /// <summary>
    /// Qualified so the list holds the nested GoodsInfo below rather than the one the other
    /// messages use.
    /// </summary>
    private readonly global::System.Collections.Generic.List<RechargeRewardInfo.GoodsInfo> _goods_list = new global::System.Collections.Generic.List<RechargeRewardInfo.GoodsInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"goods_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<RechargeRewardInfo.GoodsInfo> goods_list {
      get { return _goods_list; }
    }
    /// <summary>
    /// Inside RechargeRewardInfo this type hides the outer GoodsInfo; it is a separate type, so
    /// values do not convert between the two.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GoodsInfo")]
    public class GoodsInfo : global::ProtoBuf.IExtensible {
      public GoodsInfo() {}
      
      private int _goods_id;
      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"goods_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int goods_id {
        get { return _goods_id; }
        set { _goods_id = value; }
      }
      private int _goods_type;
      [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"goods_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int goods_type {
        get { return _goods_type; }
        set { _goods_type = value; }
      }
      private int _goods_num;
      [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"goods_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int goods_num {
        get { return _goods_num; }
        set { _goods_num = value; }
      }
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    /// <summary>
    /// The outer class keeps its own extension store, apart from the nested GoodsInfo's.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// One recharge event; its tiers arrive in reward_list in the order the server wrote them.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RechargeActiveInfo")]
  public class RechargeActiveInfo : global::ProtoBuf.IExtensible {
    public RechargeActiveInfo() {}
    
    private int _active_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"active_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int active_id {
      get { return _active_id; }
      set { _active_id = value; }
    }
    private readonly global::System.Collections.Generic.List<RechargeRewardInfo> _reward_list = new global::System.Collections.Generic.List<RechargeRewardInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"reward_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<RechargeRewardInfo> reward_list {
      get { return _reward_list; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// challenge_type is the EnmActiveType of the challenge it belongs to. reward_type 1 pays once the
  /// count reaches number, 0 while it stays at or below number.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TimedChallengeRewardInfo")]
  public class TimedChallengeRewardInfo : global::ProtoBuf.IExtensible {
    public TimedChallengeRewardInfo() {}
    
    private int _challenge_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"challenge_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int challenge_id {
      get { return _challenge_id; }
      set { _challenge_id = value; }
    }
    private int _challenge_type;
    /// <summary>
    /// Holds an EnmActiveType number; eActiveType uses the same numbers, so the two can be compared
    /// after a cast.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"challenge_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int challenge_type {
      get { return _challenge_type; }
      set { _challenge_type = value; }
    }
    private int _number;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int number {
      get { return _number; }
      set { _number = value; }
    }
    /// <summary>
    /// Example with number 10: type 1 pays at a count of 10 and above, and type 0 pays while the
    /// count is 10 or below.
    /// </summary>
    private int _reward_type;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"reward_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int reward_type {
      get { return _reward_type; }
      set { _reward_type = value; }
    }
    /// <summary>
    /// goods_id, goods_type and goods_num sit flat here rather than in a list, so each row pays
    /// exactly one item.
    /// </summary>
    private int _goods_id;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"goods_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int goods_id {
      get { return _goods_id; }
      set { _goods_id = value; }
    }
    private int _goods_type;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"goods_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int goods_type {
      get { return _goods_type; }
      set { _goods_type = value; }
    }
    private int _goods_num;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"goods_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int goods_num {
      get { return _goods_num; }
      set { _goods_num = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Groups reward rows under active_id; each row carries its own challenge_id and challenge_type.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TimedChallengeActiveInfo")]
  public class TimedChallengeActiveInfo : global::ProtoBuf.IExtensible {
    public TimedChallengeActiveInfo() {}
    
    private int _active_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"active_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int active_id {
      get { return _active_id; }
      set { _active_id = value; }
    }
    private readonly global::System.Collections.Generic.List<TimedChallengeRewardInfo> _timed_challenge_reward_list = new global::System.Collections.Generic.List<TimedChallengeRewardInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"timed_challenge_reward_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<TimedChallengeRewardInfo> timed_challenge_reward_list {
      get { return _timed_challenge_reward_list; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// reward_number is the diamonds paid back for the tier, its cost included.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSGetInvestmentRewardRes")]
  public class CSGetInvestmentRewardRes : global::ProtoBuf.IExtensible {
    public CSGetInvestmentRewardRes() {}
    
    /// <summary>
    /// RetCode comes first in every response here; read it before relying on the other fields.
    /// </summary>
    private int _RetCode;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"RetCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int RetCode {
      get { return _RetCode; }
      set { _RetCode = value; }
    }
    private int _active_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"active_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int active_id {
      get { return _active_id; }
      set { _active_id = value; }
    }
    /// <summary>
    /// Example: a tier that cost 500 diamonds and returns 800 nets the player 300.
    /// </summary>
    private int _reward_number;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"reward_number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int reward_number {
      get { return _reward_number; }
      set { _reward_number = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
