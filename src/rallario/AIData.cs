namespace rallario {
  /// <summary>
  /// One robot of a match. gun_id packs gun * 1000 + level; an id the client does not know
  /// falls back to its default gun or model.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AIData")]
  public class AIData : global::ProtoBuf.IExtensible {
    /// <summary>
    /// protobuf-net creates instances through this parameterless constructor before filling in the
    /// fields.
    /// </summary>
    public AIData() {}
    
    private string _name = "";
    /// <summary>
    /// IsRequired makes protobuf-net write the field even at its default, so an empty name is still
    /// sent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name {
      get { return _name; }
      set { _name = value; }
    }
    private int _score;
    /// <summary>
    /// TwosComplement is a plain varint, so a negative score takes ten bytes on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int score {
      get { return _score; }
      set { _score = value; }
    }
    private int _hp;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int hp {
      get { return _hp; }
      set { _hp = value; }
    }
    private int _damage;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"damage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int damage {
      get { return _damage; }
      set { _damage = value; }
    }
    private int _level;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level {
      get { return _level; }
      set { _level = value; }
    }
    private int _ai_id;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"ai_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ai_id {
      get { return _ai_id; }
      set { _ai_id = value; }
    }
    private int _gun_id;
    /// <summary>
    /// Example: gun 25 at level 7 arrives as 25007.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"gun_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int gun_id {
      get { return _gun_id; }
      set { _gun_id = value; }
    }
    private int _model_id;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"model_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int model_id {
      get { return _model_id; }
      set { _model_id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Fields this class does not declare are held here, created only on demand, so they survive a
    /// re-serialize.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
