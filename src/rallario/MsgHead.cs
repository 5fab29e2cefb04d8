namespace rallario {
  /// <summary>
  /// Leads every packet in both directions, length-prefixed (base-128 varint) ahead of the body. cmd
  /// is the CSCmdType code of the body that follows: a reply carries its request's code plus one.
  /// timestamp is the server's Unix time when it wrote the reply; a request leaves it 0.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgHead")]
  public class MsgHead : global::ProtoBuf.IExtensible {
    public MsgHead() {}
    
    private int _cmd;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"cmd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int cmd {
      get { return _cmd; }
      set { _cmd = value; }
    }
    private uint _timestamp;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"timestamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint timestamp {
      get { return _timestamp; }
      set { _timestamp = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
