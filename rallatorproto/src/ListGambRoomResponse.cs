/*
 * Returns five repeated room lists and an optional gameType string. lstRoom1, lstRoom2, lstRoom3
 * and lstRoom5 hold ints, while lstRoom4 holds strings. Member numbers do not follow the names:
 * gameType is member 4, lstRoom4 is member 5 and lstRoom5 is member 6. The numbers, not the names,
 * decide compatibility with the peer.
 */
namespace rallator.proto {
  [global::ProtoBuf.ProtoContract(Name = @"ListGambRoomResponse")]
  [global::System.Serializable]
  public class ListGambRoomResponse : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Each int list is unpacked, so every element carries its own tag, and a negative element
    /// costs ten bytes as a two's-complement varint.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _lstRoom1 = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(1, Name = @"lstRoom1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> lstRoom1 {
      get { return _lstRoom1; }
    }

    private readonly global::System.Collections.Generic.List<int> _lstRoom2 = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(2, Name = @"lstRoom2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> lstRoom2 {
      get { return _lstRoom2; }
    }

    private readonly global::System.Collections.Generic.List<int> _lstRoom3 = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(3, Name = @"lstRoom3", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> lstRoom3 {
      get { return _lstRoom3; }
    }

    /// <summary>
    /// gameType starts empty. An empty gameType is not written, and when member 4 is absent on read
    /// it stays empty.
    /// </summary>
    private string _gameType = "";
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"gameType", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string gameType {
      get { return _gameType; }
      set { _gameType = value; }
    }

    /// <summary>
    /// Each string element read from member 5 is appended in wire order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _lstRoom4 = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(5, Name = @"lstRoom4", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> lstRoom4 {
      get { return _lstRoom4; }
    }

    private readonly global::System.Collections.Generic.List<int> _lstRoom5 = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(6, Name = @"lstRoom5", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> lstRoom5 {
      get { return _lstRoom5; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

}
