/*
 * Returns an Avatar list under member 1 and an Item list under member 2. Both are repeated, and
 * deserialization appends to each.
 */
namespace rallator.proto {
  [global::ProtoBuf.ProtoContract(Name = @"ListAvatarResponse")]
  [global::System.Serializable]
  public class ListAvatarResponse : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Because the list fields are read-only, a response is filled by adding to lstAvatar and
    /// lstItem. Nothing enforces any relation between the two lists in length or order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::rallator.proto.Avatar> _lstAvatar = new global::System.Collections.Generic.List<global::rallator.proto.Avatar>();
    [global::ProtoBuf.ProtoMember(1, Name = @"lstAvatar", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::rallator.proto.Avatar> lstAvatar {
      get { return _lstAvatar; }
    }

    private readonly global::System.Collections.Generic.List<global::rallator.proto.Item> _lstItem = new global::System.Collections.Generic.List<global::rallator.proto.Item>();
    [global::ProtoBuf.ProtoMember(2, Name = @"lstItem", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::rallator.proto.Item> lstItem {
      get { return _lstItem; }
    }

    /// <summary>
    /// Keeps unrecognized members so they are written back out on re-serialization.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

}
