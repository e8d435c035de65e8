/*
 * Carries three optional SmsSyntax sub-messages, a required hasError flag and optional message
 * text as one protobuf-net contract.
 */
namespace rallator.proto {
  [global::ProtoBuf.ProtoContract(Name = @"InitInfoResponse")]
  [global::System.Serializable]
  public class InitInfoResponse : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Each SmsSyntax member starts as null, and a null reference is not written. A message lacking
    /// member 1 leaves smsDK null, so users of this object must null-check smsDK, smsRecoverPwd and
    /// smsTang before use.
    /// </summary>
    private global::rallator.proto.SmsSyntax _smsDK = null;
    [global::System.ComponentModel.DefaultValue(null)]
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"smsDK", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::rallator.proto.SmsSyntax smsDK {
      get { return _smsDK; }
      set { _smsDK = value; }
    }

    private global::rallator.proto.SmsSyntax _smsRecoverPwd = null;
    [global::System.ComponentModel.DefaultValue(null)]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"smsRecoverPwd", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::rallator.proto.SmsSyntax smsRecoverPwd {
      get { return _smsRecoverPwd; }
      set { _smsRecoverPwd = value; }
    }

    private global::rallator.proto.SmsSyntax _smsTang = null;
    [global::System.ComponentModel.DefaultValue(null)]
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"smsTang", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::rallator.proto.SmsSyntax smsTang {
      get { return _smsTang; }
      set { _smsTang = value; }
    }

    /// <summary>
    /// Required, so false is still written explicitly and a reader never falls back to a default.
    /// </summary>
    private bool _hasError;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"hasError", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool hasError {
      get { return _hasError; }
      set { _hasError = value; }
    }

    /// <summary>
    /// Starts as the empty string rather than null. An empty message is omitted on write and comes
    /// back as empty, not null, when the member is absent.
    /// </summary>
    private string _message = "";
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"message", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string message {
      get { return _message; }
      set { _message = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

}
