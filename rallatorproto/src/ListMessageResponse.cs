/*
 * Returns a list of Message entries with four required int members: total, messageConfig, page and
 * totalPage. All four are written even when they are 0.
 */
namespace rallator.proto {
  [global::ProtoBuf.ProtoContract(Name = @"ListMessageResponse")]
  [global::System.Serializable]
  public class ListMessageResponse : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Nothing ties lstMessage.Count to total, page or totalPage, and each value is stored exactly
    /// as it was set.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::rallator.proto.Message> _lstMessage = new global::System.Collections.Generic.List<global::rallator.proto.Message>();
    [global::ProtoBuf.ProtoMember(1, Name = @"lstMessage", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::rallator.proto.Message> lstMessage {
      get { return _lstMessage; }
    }

    private int _total;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"total", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int total {
      get { return _total; }
      set { _total = value; }
    }

    /// <summary>
    /// messageConfig is a plain int that is passed through without interpretation here.
    /// </summary>
    private int _messageConfig;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"messageConfig", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int messageConfig {
      get { return _messageConfig; }
      set { _messageConfig = value; }
    }

    /// <summary>
    /// page and totalPage are independent, so a page above totalPage or a negative page is accepted
    /// as it is.
    /// </summary>
    private int _page;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"page", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int page {
      get { return _page; }
      set { _page = value; }
    }

    private int _totalPage;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"totalPage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int totalPage {
      get { return _totalPage; }
      set { _totalPage = value; }
    }

    /// <summary>
    /// Preserves members this class does not declare, so they are not lost when a message is read
    /// and written again.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

}
