/*
 * Bundles, under the contract name JoinTableResponse, a list of GambPlayer entries, several
 * optional int and long settings, an optional OlpQuestion sub-message, the tableName and turn
 * strings, and an int list aCard. Every member is optional or repeated, so an instance with
 * nothing set writes an empty payload. A reader sees 0, empty strings, null or empty lists for
 * anything the sender left out. Member numbers run from 1 to 12 and must match the peer exactly.
 */
namespace rallator.proto {
  [global::ProtoBuf.ProtoContract(Name = @"JoinTableResponse")]
  [global::System.Serializable]
  public class JoinTableResponse : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Players arrive as repeated member-1 entries and are appended to this list in wire order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::rallator.proto.GambPlayer> _lstPlayer = new global::System.Collections.Generic.List<global::rallator.proto.GambPlayer>();
    [global::ProtoBuf.ProtoMember(1, Name = @"lstPlayer", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::rallator.proto.GambPlayer> lstPlayer {
      get { return _lstPlayer; }
    }

    /// <summary>
    /// Unlike GambTable.blind, this blind is optional. A value of 0 is not sent, so a reader cannot
    /// tell a zero blind from an absent one.
    /// </summary>
    private long _blind = default(long);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"blind", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long blind {
      get { return _blind; }
      set { _blind = value; }
    }

    private int _speedType = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"speedType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int speedType {
      get { return _speedType; }
      set { _speedType = value; }
    }

    /// <summary>
    /// olpCurrentQuestionNumber and olpTotalQuestion are independent ints, and nothing here checks
    /// that the first stays within the second.
    /// </summary>
    private int _olpCurrentQuestionNumber = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"olpCurrentQuestionNumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int olpCurrentQuestionNumber {
      get { return _olpCurrentQuestionNumber; }
      set { _olpCurrentQuestionNumber = value; }
    }

    private int _olpTotalQuestion = default(int);
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"olpTotalQuestion", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int olpTotalQuestion {
      get { return _olpTotalQuestion; }
      set { _olpTotalQuestion = value; }
    }

    /// <summary>
    /// Stays null unless the sender includes member 6, and a null value is skipped on write.
    /// </summary>
    private global::rallator.proto.OlpQuestion _olpCurrentQuestion = null;
    [global::System.ComponentModel.DefaultValue(null)]
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"olpCurrentQuestion", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::rallator.proto.OlpQuestion olpCurrentQuestion {
      get { return _olpCurrentQuestion; }
      set { _olpCurrentQuestion = value; }
    }

    /// <summary>
    /// maxTo and chickenKoin are 64-bit signed varints. Both default to 0 and are omitted when 0.
    /// </summary>
    private long _maxTo = default(long);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"maxTo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long maxTo {
      get { return _maxTo; }
      set { _maxTo = value; }
    }

    private long _chickenKoin = default(long);
    [global::System.ComponentModel.DefaultValue(default(long))]
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"chickenKoin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long chickenKoin {
      get { return _chickenKoin; }
      set { _chickenKoin = value; }
    }

    private int _roomId = default(int);
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"roomId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roomId {
      get { return _roomId; }
      set { _roomId = value; }
    }

    private string _tableName = "";
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"tableName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string tableName {
      get { return _tableName; }
      set { _tableName = value; }
    }

    /// <summary>
    /// turn is carried as a string, not a number. The empty string is both its default and the
    /// value that is omitted on write.
    /// </summary>
    private string _turn = "";
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"turn", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string turn {
      get { return _turn; }
      set { _turn = value; }
    }

    /// <summary>
    /// aCard is not packed: each int is written with its own member-12 tag, and a reader appends
    /// the values in order, so the list order matches the wire order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _aCard = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(12, Name = @"aCard", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> aCard {
      get { return _aCard; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

}
