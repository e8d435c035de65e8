/*
 * Returns a list of User entries together with an optional reqId.
 */
namespace rallator.proto {
  [global::ProtoBuf.ProtoContract(Name = @"ListUserResponse")]
  [global::System.Serializable]
  public class ListUserResponse : global::ProtoBuf.IExtensible {
    /// <summary>
    /// A read-only list that is created empty. An empty list writes nothing, and a reader gets an
    /// empty list, not null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::rallator.proto.User> _lstUser = new global::System.Collections.Generic.List<global::rallator.proto.User>();
    [global::ProtoBuf.ProtoMember(1, Name = @"lstUser", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::rallator.proto.User> lstUser {
      get { return _lstUser; }
    }

    /// <summary>
    /// Omitted when 0, so an unset reqId and a zero reqId read back the same.
    /// </summary>
    private int _reqId = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"reqId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int reqId {
      get { return _reqId; }
      set { _reqId = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

}
