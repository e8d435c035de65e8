/*
 * Returns two repeated lists and no scalar members: User entries under member 1 and Item entries
 * under member 2.
 */
namespace rallator.proto {
  [global::ProtoBuf.ProtoContract(Name = @"JoinRoomRpgResponse")]
  [global::System.Serializable]
  public class JoinRoomRpgResponse : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Both lists are read-only references created with the object. An empty response yields empty
    /// lists, never null, and a response is filled by adding to these lists.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::rallator.proto.User> _lstUser = new global::System.Collections.Generic.List<global::rallator.proto.User>();
    [global::ProtoBuf.ProtoMember(1, Name = @"lstUser", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::rallator.proto.User> lstUser {
      get { return _lstUser; }
    }

    private readonly global::System.Collections.Generic.List<global::rallator.proto.Item> _lstItem = new global::System.Collections.Generic.List<global::rallator.proto.Item>();
    [global::ProtoBuf.ProtoMember(2, Name = @"lstItem", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::rallator.proto.Item> lstItem {
      get { return _lstItem; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

}
