/*
 * Carries five repeated lists: SmallPotProto entries in aPots, long values in aUserMoney and
 * aPotMoney, and int values in aShowDown and communityCard. Nothing links their lengths, so any
 * pairing by index, such as between aPots and aPotMoney, is left to the code that fills and reads
 * them.
 */
namespace rallator.proto {
  [global::ProtoBuf.ProtoContract(Name = @"ListSmallPotProto")]
  [global::System.Serializable]
  public class ListSmallPotProto : global::ProtoBuf.IExtensible {
    private readonly global::System.Collections.Generic.List<global::rallator.proto.SmallPotProto> _aPots = new global::System.Collections.Generic.List<global::rallator.proto.SmallPotProto>();
    [global::ProtoBuf.ProtoMember(1, Name = @"aPots", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::rallator.proto.SmallPotProto> aPots {
      get { return _aPots; }
    }

    /// <summary>
    /// The long elements are written with one tag each as signed varints, and their order on the
    /// wire is kept on read.
    /// </summary>
    private readonly global::System.Collections.Generic.List<long> _aUserMoney = new global::System.Collections.Generic.List<long>();
    [global::ProtoBuf.ProtoMember(2, Name = @"aUserMoney", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<long> aUserMoney {
      get { return _aUserMoney; }
    }

    private readonly global::System.Collections.Generic.List<long> _aPotMoney = new global::System.Collections.Generic.List<long>();
    [global::ProtoBuf.ProtoMember(3, Name = @"aPotMoney", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<long> aPotMoney {
      get { return _aPotMoney; }
    }

    /// <summary>
    /// aShowDown and communityCard are unpacked int lists. Deserializing into an existing instance
    /// appends to them instead of clearing them first.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _aShowDown = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(4, Name = @"aShowDown", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> aShowDown {
      get { return _aShowDown; }
    }

    private readonly global::System.Collections.Generic.List<int> _communityCard = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(5, Name = @"communityCard", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> communityCard {
      get { return _communityCard; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

}
