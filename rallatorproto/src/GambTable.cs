/*
 * Holds one table entry as a protobuf-net contract: seven required members and one optional
 * member, each bound to a fixed member number that the peer must share. Callers and the serializer
 * fill it through plain get/set properties, and no value is validated. ListGambTableResponse
 * carries these entries in its lstTable list.
 */
namespace rallator.proto {
  [global::ProtoBuf.ProtoContract(Name = @"GambTable")]
  [global::System.Serializable]
  public class GambTable : global::ProtoBuf.IExtensible {
    private int _id;
    /// <summary>
    /// IsRequired makes the serializer write id even when it is 0, so the peer always gets an
    /// explicit value. TwosComplement encodes it as a plain varint, so a negative id costs ten
    /// bytes on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id {
      get { return _id; }
      set { _id = value; }
    }
    private int _roomId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"roomId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roomId {
      get { return _roomId; }
      set { _roomId = value; }
    }
    /// <summary>
    /// blind is a 64-bit varint, and because it is required, 0 is still sent.
    /// </summary>
    private long _blind;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"blind", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long blind {
      get { return _blind; }
      set { _blind = value; }
    }
    private int _numPlayer;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"numPlayer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int numPlayer {
      get { return _numPlayer; }
      set { _numPlayer = value; }
    }
    private int _maxPlayer;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"maxPlayer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int maxPlayer {
      get { return _maxPlayer; }
      set { _maxPlayer = value; }
    }
    /// <summary>
    /// isPlaying and isLocked are plain ints, not bools, and any value passes through unchecked.
    /// </summary>
    private int _isPlaying;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"isPlaying", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int isPlaying {
      get { return _isPlaying; }
      set { _isPlaying = value; }
    }
    private int _isLocked;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"isLocked", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int isLocked {
      get { return _isLocked; }
      set { _isLocked = value; }
    }
    /// <summary>
    /// Optional with a default of 0: a value of 0 is left off the wire, and a message without
    /// member 8 leaves the field at 0, so a reader cannot tell a sent 0 from an absent member.
    /// </summary>
    private int _isQuick = default(int);
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"isQuick", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int isQuick {
      get { return _isQuick; }
      set { _isQuick = value; }
    }
    /// <summary>
    /// Holds members whose numbers this class does not declare, so they survive a read-then-write
    /// round trip. GetExtensionObject creates this storage only when createIfMissing is true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

}
