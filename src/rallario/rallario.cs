/*
 * Defines the protobuf-net message contracts for a jackpot draw, a goods shop and an investment
 * reward activity; each class maps its properties to numbered wire tags, and the ProtoBuf
 * serializer turns instances into bytes and back. The CS…Req and CS…Res classes carry ids, counts
 * and result codes. DrawInfo, CSBuyGoodsRes, CSQueryShopRes and InvestmentInfo hold lists of item
 * records such as JackpotGoodsInfo, PackgeInfo and InvestmentRewardInfo. Required fields are plain
 * value fields; optional ones pair a nullable backing field with a Specified flag and
 * ShouldSerialize/Reset methods that tell the serializer whether to write them. Every message
 * keeps an extension object, so tags it does not declare can survive a read and rewrite.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
namespace rallario {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"JackpotGoodsInfo")]
  public partial class JackpotGoodsInfo : global::ProtoBuf.IExtensible {
    /// <summary>
    /// One item record: grid_id, goods_id, goods_type and goods_num at tags 1, 3, 4 and 5 are
    /// required and always written, while tags 2 and 6–8 are written only when set;
    /// DrawInfo.jockpots_list and CSDrawRes.jockpot hold instances of it.
    /// </summary>
    public JackpotGoodsInfo() {}
    
    /// <summary>
    /// Required value with no nullable wrapper, so there is no way to mark it absent; a new
    /// instance holds 0.
    /// </summary>
    private int _grid_id;
    /// <summary>
    /// The tag number, not the property name, identifies the field on the wire, so renumbering
    /// breaks peers using the old number. TwosComplement is the plain varint form: small
    /// non-negative values take one or two bytes, but a negative int is sign-extended to ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"grid_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int grid_id {
      get { return _grid_id; }
      set { _grid_id = value; }
    }
    /// <summary>
    /// Null means tag 2 was never set or received, which is kept distinct from an explicit 0.
    /// </summary>
    private int? _norner = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"norner", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int norner {
      // An unset field reads as 0, so only nornerSpecified tells "absent" apart from "zero".
      get { return _norner ?? default(int); }
      // Any assignment, including 0, makes the field present, so it will be serialized.
      set { _norner = value; }
    }
    /// <summary>
    /// XmlIgnore keeps this flag out of XML output, and Browsable(false) hides it from property
    /// grids; it is presence state, not message data.
    /// </summary>
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool nornerSpecified {
      get { return _norner != null; }
      // Acts only when the requested state differs from the current one. Setting true on an unset
      // field stores the getter's default, so it becomes present with 0. Setting false on norner =
      // 7 clears it to null. Setting true on norner = 7 leaves 7 untouched.
      set { if (value == (_norner == null)) _norner = value ? this.norner : (int?)null; }
    }
    /// <summary>
    /// protobuf-net looks up ShouldSerialize{name} by convention; returning false while unset keeps
    /// tag 2 off the wire.
    /// </summary>
    private bool ShouldSerializenorner() { return nornerSpecified; }
    /// <summary>
    /// Matching Reset{name} convention: the default restored here is "unset", not a stored 0.
    /// </summary>
    private void Resetnorner() { nornerSpecified = false; }
    
    private int _goods_id;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"goods_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int goods_id {
      get { return _goods_id; }
      set { _goods_id = value; }
    }
    private int _goods_type;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"goods_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int goods_type {
      get { return _goods_type; }
      set { _goods_type = value; }
    }
    private int _goods_num;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"goods_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int goods_num {
      get { return _goods_num; }
      set { _goods_num = value; }
    }
    /// <summary>
    /// Optional tag 6, following the same nullable pattern and reading as 0 when unset.
    /// </summary>
    private int? _repeated_type = null;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"repeated_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int repeated_type {
      get { return _repeated_type ?? default(int); }
      set { _repeated_type = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool repeated_typeSpecified {
      get { return _repeated_type != null; }
      set { if (value == (_repeated_type == null)) _repeated_type = value ? this.repeated_type : (int?)null; }
    }
    private bool ShouldSerializerepeated_type() { return repeated_typeSpecified; }
    private void Resetrepeated_type() { repeated_typeSpecified = false; }
    
    /// <summary>
    /// Optional tag 7; its presence is tracked separately from repeated_type, so either can be sent
    /// without the other.
    /// </summary>
    private int? _repeated_id = null;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"repeated_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int repeated_id {
      get { return _repeated_id ?? default(int); }
      set { _repeated_id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool repeated_idSpecified {
      get { return _repeated_id != null; }
      set { if (value == (_repeated_id == null)) _repeated_id = value ? this.repeated_id : (int?)null; }
    }
    private bool ShouldSerializerepeated_id() { return repeated_idSpecified; }
    private void Resetrepeated_id() { repeated_idSpecified = false; }
    
    /// <summary>
    /// Optional tag 8, independent of tags 6 and 7.
    /// </summary>
    private int? _repeated_num = null;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"repeated_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int repeated_num {
      get { return _repeated_num ?? default(int); }
      set { _repeated_num = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool repeated_numSpecified {
      get { return _repeated_num != null; }
      set { if (value == (_repeated_num == null)) _repeated_num = value ? this.repeated_num : (int?)null; }
    }
    private bool ShouldSerializerepeated_num() { return repeated_numSpecified; }
    private void Resetrepeated_num() { repeated_numSpecified = false; }
    /// <summary>
    /// Holds tags read from the wire that this class does not declare, so a decoded message that is
    /// written again keeps them; it stays null until something asks for it.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Explicit interface member used by protobuf-net; Extensible.GetExtensionObject creates the
    /// store only when createIfMissing is true and may return null otherwise.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DrawInfo")]
  public partial class DrawInfo : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Describes one draw: an optional time window, rule text, the jackpot item list and an
    /// active_id. Its tags start at 2, so a tag 1 arriving in the bytes is not mapped to any
    /// property here and goes to the extension object.
    /// </summary>
    public DrawInfo() {}
    
    /// <summary>
    /// Unsigned varint, so any value up to 4294967295 fits; unset reads as 0, which cannot be told
    /// from an explicit 0 without start_time_stampSpecified.
    /// </summary>
    private uint? _start_time_stamp = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"start_time_stamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint start_time_stamp {
      get { return _start_time_stamp ?? default(uint); }
      set { _start_time_stamp = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool start_time_stampSpecified {
      get { return _start_time_stamp != null; }
      set { if (value == (_start_time_stamp == null)) _start_time_stamp = value ? this.start_time_stamp : (uint?)null; }
    }
    private bool ShouldSerializestart_time_stamp() { return start_time_stampSpecified; }
    private void Resetstart_time_stamp() { start_time_stampSpecified = false; }
    
    /// <summary>
    /// Tag 3, tracked independently of the start value; nothing here checks that it comes after
    /// start_time_stamp.
    /// </summary>
    private uint? _end_time_stamp = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"end_time_stamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint end_time_stamp {
      get { return _end_time_stamp ?? default(uint); }
      set { _end_time_stamp = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool end_time_stampSpecified {
      get { return _end_time_stamp != null; }
      set { if (value == (_end_time_stamp == null)) _end_time_stamp = value ? this.end_time_stamp : (uint?)null; }
    }
    private bool ShouldSerializeend_time_stamp() { return end_time_stampSpecified; }
    private void Resetend_time_stamp() { end_time_stampSpecified = false; }
    
    /// <summary>
    /// Optional tag 4 as a reference type: null itself marks absence, with no separate nullable
    /// wrapper.
    /// </summary>
    private string _rule = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"rule", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string rule {
      // Callers never get null back; an unset rule reads as string.Empty, and only ruleSpecified
      // distinguishes it from a rule sent empty.
      get { return _rule ?? string.Empty; }
      // Assigning null makes the field absent again; any non-null string, even an empty one, makes
      // it present.
      set { _rule = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool ruleSpecified {
      get { return _rule != null; }
      // Setting true on an unset rule stores string.Empty through the getter, so it becomes
      // present and empty.
      set { if (value == (_rule == null)) _rule = value ? this.rule : null; }
    }
    private bool ShouldSerializerule() { return ruleSpecified; }
    private void Resetrule() { ruleSpecified = false; }
    
    /// <summary>
    /// Repeated tag 5: the list is created once and has no setter, so callers add, remove or clear
    /// items in place, and protobuf-net adds decoded items to this same list. An empty list writes
    /// nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<JackpotGoodsInfo> _jockpots_list = new global::System.Collections.Generic.List<JackpotGoodsInfo>();
    /// <summary>
    /// Each JackpotGoodsInfo is written as its own length-prefixed sub-message under tag 5, one per
    /// item, in list order.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, Name=@"jockpots_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<JackpotGoodsInfo> jockpots_list {
      get { return _jockpots_list; }
    }
  
    /// <summary>
    /// Optional tag 6; reading it while unset gives 0, so check active_idSpecified where 0 could be
    /// a real id.
    /// </summary>
    private int? _active_id = null;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"active_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int active_id {
      get { return _active_id ?? default(int); }
      set { _active_id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool active_idSpecified {
      get { return _active_id != null; }
      set { if (value == (_active_id == null)) _active_id = value ? this.active_id : (int?)null; }
    }
    private bool ShouldSerializeactive_id() { return active_idSpecified; }
    private void Resetactive_id() { active_idSpecified = false; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSDrawReq")]
  public partial class CSDrawReq : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Draw request whose three optional ints sit at tags 3–5; tags 1 and 2 are not declared here.
    /// A field left unset is omitted from the bytes, and the reader sees it as unset.
    /// </summary>
    public CSDrawReq() {}
    
    private int? _active_id = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"active_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int active_id {
      get { return _active_id ?? default(int); }
      set { _active_id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool active_idSpecified {
      get { return _active_id != null; }
      set { if (value == (_active_id == null)) _active_id = value ? this.active_id : (int?)null; }
    }
    private bool ShouldSerializeactive_id() { return active_idSpecified; }
    private void Resetactive_id() { active_idSpecified = false; }
    
    /// <summary>
    /// Optional tag 4, independent of active_id at tag 3.
    /// </summary>
    private int? _active_type = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"active_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int active_type {
      get { return _active_type ?? default(int); }
      set { _active_type = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool active_typeSpecified {
      get { return _active_type != null; }
      set { if (value == (_active_type == null)) _active_type = value ? this.active_type : (int?)null; }
    }
    private bool ShouldSerializeactive_type() { return active_typeSpecified; }
    private void Resetactive_type() { active_typeSpecified = false; }
    
    /// <summary>
    /// Setting draw_times = 0 still sends tag 5 carrying 0, whereas leaving it unset sends nothing
    /// for that tag.
    /// </summary>
    private int? _draw_times = null;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"draw_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int draw_times {
      get { return _draw_times ?? default(int); }
      set { _draw_times = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool draw_timesSpecified {
      get { return _draw_times != null; }
      set { if (value == (_draw_times == null)) _draw_times = value ? this.draw_times : (int?)null; }
    }
    private bool ShouldSerializedraw_times() { return draw_timesSpecified; }
    private void Resetdraw_times() { draw_timesSpecified = false; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSDrawRes")]
  public partial class CSDrawRes : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Draw result: status at tag 1 is required and always written, and jockpot is an optional
    /// nested record.
    /// </summary>
    public CSDrawRes() {}
    
    private int _status;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int status {
      get { return _status; }
      set { _status = value; }
    }
    /// <summary>
    /// Null means tag 2 is not written, and a message decoded without tag 2 leaves this null, so
    /// check it before reading its fields.
    /// </summary>
    private JackpotGoodsInfo _jockpot = null;
    /// <summary>
    /// DefaultValue(null) declares null as the default, so only a non-null record is emitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"jockpot", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public JackpotGoodsInfo jockpot
    {
      get { return _jockpot; }
      set { _jockpot = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSBuyGoodsReq")]
  public partial class CSBuyGoodsReq : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Purchase request with a single required tag, so even packge_id 0 is sent.
    /// </summary>
    public CSBuyGoodsReq() {}
    
    private int _packge_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"packge_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int packge_id {
      get { return _packge_id; }
      set { _packge_id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSBuyGoodsRes")]
  public partial class CSBuyGoodsRes : global::ProtoBuf.IExtensible {
    public CSBuyGoodsRes() {}
    
    /// <summary>
    /// Required tag 1, written even when it is 0.
    /// </summary>
    private int _RetCode;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"RetCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int RetCode {
      get { return _RetCode; }
      set { _RetCode = value; }
    }
    /// <summary>
    /// Holds the nested CSBuyGoodsRes.GoodsInfo type, not JackpotGoodsInfo; the two share field
    /// names but give them different tags, e.g. goods_id is tag 1 there and tag 3 in
    /// JackpotGoodsInfo.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CSBuyGoodsRes.GoodsInfo> _goods_info_list = new global::System.Collections.Generic.List<CSBuyGoodsRes.GoodsInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"goods_info_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CSBuyGoodsRes.GoodsInfo> goods_info_list {
      get { return _goods_info_list; }
    }
  
    /// <summary>
    /// Optional tag 3, sent only when assigned; a reader that gets 0 must check
    /// remaining_honor_numSpecified to know whether it was sent.
    /// </summary>
    private int? _remaining_honor_num = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"remaining_honor_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int remaining_honor_num {
      get { return _remaining_honor_num ?? default(int); }
      set { _remaining_honor_num = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool remaining_honor_numSpecified {
      get { return _remaining_honor_num != null; }
      set { if (value == (_remaining_honor_num == null)) _remaining_honor_num = value ? this.remaining_honor_num : (int?)null; }
    }
    private bool ShouldSerializeremaining_honor_num() { return remaining_honor_numSpecified; }
    private void Resetremaining_honor_num() { remaining_honor_numSpecified = false; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
      
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GoodsInfo")]
    public partial class GoodsInfo : global::ProtoBuf.IExtensible {
      /// <summary>
      /// Nested contract with three required ints at tags 1–3, all written even when 0; it is
      /// reached through goods_info_list.
      /// </summary>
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
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PackgeInfo")]
  public partial class PackgeInfo : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Shop entry with five required ints. Here goods_num is tag 3 and goods_type tag 4, the
    /// reverse of GoodsInfo's order, so copy between these types by name and not by position.
    /// </summary>
    public PackgeInfo() {}
    
    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id {
      get { return _id; }
      set { _id = value; }
    }
    private int _goods_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"goods_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int goods_id {
      get { return _goods_id; }
      set { _goods_id = value; }
    }
    private int _goods_num;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"goods_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int goods_num {
      get { return _goods_num; }
      set { _goods_num = value; }
    }
    private int _goods_type;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"goods_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int goods_type {
      get { return _goods_type; }
      set { _goods_type = value; }
    }
    /// <summary>
    /// Required tag 5, written even when 0.
    /// </summary>
    private int _price;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"price", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int price {
      get { return _price; }
      set { _price = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSQueryShopReq")]
  public partial class CSQueryShopReq : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Shop query whose only field is optional; with packge_id unset the message serializes to zero
    /// bytes.
    /// </summary>
    public CSQueryShopReq() {}
    
    /// <summary>
    /// The same tag 1 is required in CSBuyGoodsReq but optional here, so a caller must set it
    /// explicitly for it to be sent.
    /// </summary>
    private int? _packge_id = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"packge_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int packge_id {
      get { return _packge_id ?? default(int); }
      set { _packge_id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool packge_idSpecified {
      get { return _packge_id != null; }
      set { if (value == (_packge_id == null)) _packge_id = value ? this.packge_id : (int?)null; }
    }
    private bool ShouldSerializepackge_id() { return packge_idSpecified; }
    private void Resetpackge_id() { packge_idSpecified = false; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSQueryShopRes")]
  public partial class CSQueryShopRes : global::ProtoBuf.IExtensible {
    public CSQueryShopRes() {}
    
    /// <summary>
    /// Required tag 1, always written.
    /// </summary>
    private int _RetCode;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"RetCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int RetCode {
      get { return _RetCode; }
      set { _RetCode = value; }
    }
    /// <summary>
    /// Repeated tag 2 of PackgeInfo sub-messages, mutated in place because the property has no
    /// setter; an empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PackgeInfo> _packge_list = new global::System.Collections.Generic.List<PackgeInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"packge_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PackgeInfo> packge_list {
      get { return _packge_list; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"InvestmentRewardInfo")]
  public partial class InvestmentRewardInfo : global::ProtoBuf.IExtensible {
    /// <summary>
    /// One reward tier: join_times, cost, highest_reward and condition are all required ints at
    /// tags 1–4.
    /// </summary>
    public InvestmentRewardInfo() {}
    
    private int _join_times;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"join_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int join_times {
      get { return _join_times; }
      set { _join_times = value; }
    }
    private int _cost;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"cost", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int cost {
      get { return _cost; }
      set { _cost = value; }
    }
    private int _highest_reward;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"highest_reward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int highest_reward {
      get { return _highest_reward; }
      set { _highest_reward = value; }
    }
    private int _condition;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"condition", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int condition {
      get { return _condition; }
      set { _condition = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"InvestmentInfo")]
  public partial class InvestmentInfo : global::ProtoBuf.IExtensible {
    /// <summary>
    /// An activity record: active_id and state are required, followed by the repeated reward tiers.
    /// </summary>
    public InvestmentInfo() {}
    
    private int _active_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"active_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int active_id {
      get { return _active_id; }
      set { _active_id = value; }
    }
    private int _state;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int state {
      get { return _state; }
      set { _state = value; }
    }
    /// <summary>
    /// Repeated tag 3; items keep list order on the wire, and protobuf-net adds decoded tiers to
    /// this same list instance.
    /// </summary>
    private readonly global::System.Collections.Generic.List<InvestmentRewardInfo> _reward_list = new global::System.Collections.Generic.List<InvestmentRewardInfo>();
    [global::ProtoBuf.ProtoMember(3, Name=@"reward_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<InvestmentRewardInfo> reward_list {
      get { return _reward_list; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSGetInvestmentRewardReq")]
  public partial class CSGetInvestmentRewardReq : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Reward claim request: both fields are required, so active_id and join_times are sent even
    /// when 0.
    /// </summary>
    public CSGetInvestmentRewardReq() {}
    
    private int _active_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"active_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int active_id {
      get { return _active_id; }
      set { _active_id = value; }
    }
    /// <summary>
    /// Tag 2 here, while the same name is tag 1 in InvestmentRewardInfo; keep the two numbers as
    /// they stand when editing either class.
    /// </summary>
    private int _join_times;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"join_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int join_times {
      get { return _join_times; }
      set { _join_times = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
