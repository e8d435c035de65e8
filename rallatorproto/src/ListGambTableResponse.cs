/*
 * Returns a list of GambTable entries with a required balance, plus an optional reqId and
 * gameCode.
 */
namespace rallator.proto {
  [global::ProtoBuf.ProtoContract(Name = @"ListGambTableResponse")]
  [global::System.Serializable]
  public class ListGambTableResponse : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Each GambTable in lstTable is a nested message, and its own required members are written
    /// even when they are 0.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::rallator.proto.GambTable> _lstTable = new global::System.Collections.Generic.List<global::rallator.proto.GambTable>();
    [global::ProtoBuf.ProtoMember(1, Name = @"lstTable", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::rallator.proto.GambTable> lstTable {
      get { return _lstTable; }
    }

    /// <summary>
    /// A required 64-bit value, so a balance of 0 is still sent.
    /// </summary>
    private long _balance;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"balance", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long balance {
      get { return _balance; }
      set { _balance = value; }
    }

    /// <summary>
    /// reqId defaults to 0 and is omitted when 0, so a reqId of 0 and an absent reqId read back the
    /// same.
    /// </summary>
    private int _reqId = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"reqId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int reqId {
      get { return _reqId; }
      set { _reqId = value; }
    }

    /// <summary>
    /// gameCode starts empty and is only written when it is non-empty.
    /// </summary>
    private string _gameCode = "";
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"gameCode", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string gameCode {
      get { return _gameCode; }
      set { _gameCode = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

}
