/*
 * Pairs a required gameName string with a list of User messages and an optional sessionId,
 * serialized by protobuf-net under the contract name GameTopUser.
 */
namespace rallator.proto {
  [global::ProtoBuf.ProtoContract(Name = @"GameTopUser")]
  [global::System.Serializable]
  public class GameTopUser : global::ProtoBuf.IExtensible {
    private string _gameName;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"gameName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string gameName {
      get { return _gameName; }
      set { _gameName = value; }
    }
    /// <summary>
    /// The list is created once and never replaced. Deserialization appends each repeated member-2
    /// entry to it, so merging into an instance that already has users adds to them rather than
    /// replacing them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::rallator.proto.User> _lstUser = new global::System.Collections.Generic.List<global::rallator.proto.User>();
    [global::ProtoBuf.ProtoMember(2, Name = @"lstUser", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::rallator.proto.User> lstUser {
      get { return _lstUser; }
    }

    /// <summary>
    /// sessionId 0 is both the default and the value that is omitted on write.
    /// </summary>
    private int _sessionId = default(int);
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"sessionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sessionId {
      get { return _sessionId; }
      set { _sessionId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

}
