/*
 * A protobuf-net message with a required id and content and four optional int fields. Each
 * optional field is backed by a nullable int where null means absent: the public getter reads
 * absent as 0, the Specified property reports and sets presence, and the private ShouldSerialize
 * and Reset methods let protobuf-net skip or clear the field. Fields that match no declared tag
 * are kept in the extension object through IExtensible, so they survive a read and write.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace rallario{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"NoticeInfo")]
  public class NoticeInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Required fields use plain backing fields, so an unset id reads 0 and an unset content reads
    /// null.
    /// </summary>
    private int _id;
    private string _content;
    /// <summary>
    /// Null means the field was not present; assigning the property any value, 0 included, marks it
    /// present.
    /// </summary>
    private int? _grade_condition = null;
    private int? _level_condition = null;
    private int? _start_timestamp = null;
    private int? _end_timestamp = null;
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string content
    {
      get { return _content; }
      set { _content = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"grade_condition", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int grade_condition
    {
      // An absent value reads as 0, so only grade_conditionSpecified tells an absent field from an
      // explicit 0.
      get { return _grade_condition ?? default(int); }
      set { _grade_condition = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool grade_conditionSpecified
    {
      get { return _grade_condition != null; }
      set
      {
        // Acts only when the request differs from the current state: with _grade_condition null,
        // setting true stores the getter's 0 and makes the field present; with it set, setting
        // false stores null; setting true on a present field changes nothing.
        if (value == (_grade_condition == null)) _grade_condition = value ? this.grade_condition : (int?)null;
      }
    }
    /// <summary>
    /// protobuf-net finds these private methods by name, so the field is written only when present
    /// and can be reset to absent.
    /// </summary>
    private bool ShouldSerializegrade_condition() { return grade_conditionSpecified; }
    private void Resetgrade_condition() { grade_conditionSpecified = false; }

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"level_condition", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level_condition
    {
      get { return _level_condition ?? default(int); }
      set { _level_condition = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool level_conditionSpecified
    {
      get { return _level_condition != null; }
      set
      {
        if (value == (_level_condition == null)) _level_condition = value ? this.level_condition : (int?)null;
      }
    }
    private bool ShouldSerializelevel_condition() { return level_conditionSpecified; }
    private void Resetlevel_condition() { level_conditionSpecified = false; }

    /// <summary>
    /// Same nullable pattern as grade_condition; an absent timestamp reads as 0, so
    /// start_timestampSpecified must be checked before treating the value as a time.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"start_timestamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int start_timestamp
    {
      get { return _start_timestamp ?? default(int); }
      set { _start_timestamp = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool start_timestampSpecified
    {
      get { return _start_timestamp != null; }
      set
      {
        if (value == (_start_timestamp == null)) _start_timestamp = value ? this.start_timestamp : (int?)null;
      }
    }
    private bool ShouldSerializestart_timestamp() { return start_timestampSpecified; }
    private void Resetstart_timestamp() { start_timestampSpecified = false; }

    /// <summary>
    /// Same nullable pattern; the class keeps start and end as given and does not compare them.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"end_timestamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int end_timestamp
    {
      get { return _end_timestamp ?? default(int); }
      set { _end_timestamp = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool end_timestampSpecified
    {
      get { return _end_timestamp != null; }
      set
      {
        if (value == (_end_timestamp == null)) _end_timestamp = value ? this.end_timestamp : (int?)null;
      }
    }
    private bool ShouldSerializeend_timestamp() { return end_timestampSpecified; }
    private void Resetend_timestamp() { end_timestampSpecified = false; }

    /// <summary>
    /// Gives protobuf-net the store for fields this class does not declare, created on first use
    /// only when createIfMissing is true.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}
