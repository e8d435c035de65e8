/*
 * Wraps a single repeated list of Action messages under member 1, so a sequence of actions travels
 * as one message.
 */
namespace rallator.proto {
  [global::ProtoBuf.ProtoContract(Name = @"ListAction")]
  [global::System.Serializable]
  public class ListAction : global::ProtoBuf.IExtensible {
    /// <summary>
    /// The list is never null. An empty aAction writes nothing, and reading appends the entries in
    /// the order they were received.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::rallator.proto.Action> _aAction = new global::System.Collections.Generic.List<global::rallator.proto.Action>();
    [global::ProtoBuf.ProtoMember(1, Name = @"aAction", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::rallator.proto.Action> aAction {
      get { return _aAction; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

}
