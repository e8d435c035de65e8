/*
 * Holds the fields of a login reply as a protobuf-net contract, with each property bound to a
 * fixed wire tag from 1 to 17. Serialization and deserialization match values by that tag number,
 * not by member order. Every scalar and object member is optional, and the DefaultValue attribute
 * on each one tells the serializer which value to leave out of its output. The two repeated
 * members are get-only lists that the reader fills in place. Fields that arrive with a tag this
 * class does not declare are kept by the extension object, so they can be written back out.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

namespace rallator.proto
{

  [Serializable, ProtoContract(Name=@"LoginResponse")]
  public class LoginResponse : IExtensible
  {
    private Version _version;

    [ProtoMember(1, IsRequired = false, Name=@"version", DataFormat = DataFormat.Default)]
    [System.ComponentModel.DefaultValue(null)]
    public Version version
    {
      get { return _version; }
      set { _version = value; }
    }

    /// <summary>
    /// Backing field for eventDesc (tag 7), whose property appears further down. Its "" initializer
    /// matches the property's DefaultValue, so a message without tag 7 reads back as the same empty
    /// string that the sender skipped writing.
    /// </summary>
    private string _eventDesc = "";

    /// <summary>
    /// The field is readonly, so the list instance never changes. The deserializer appends each
    /// tag-2 entry to it, and an empty list writes nothing.
    /// </summary>
    private readonly List<rallator.proto.SmsSyntax> _smsNap = new List<rallator.proto.SmsSyntax>();

    [ProtoMember(2, Name=@"smsNap", DataFormat = DataFormat.Default)]
    public List<rallator.proto.SmsSyntax> smsNap
    {
      get { return _smsNap; }
    }

    private User _user = null;

    [System.ComponentModel.DefaultValue(null)]
    [ProtoMember(3, IsRequired = false, Name=@"user", DataFormat = DataFormat.Default)]
    public User user
    {
      get { return _user; }
      set { _user = value; }
    }

    private int _seedCode;

    /// <summary>
    /// TwosComplement encodes the value as a plain varint, so 5 takes one byte while any negative
    /// value such as -1 takes ten bytes. A value of 0 equals the DefaultValue and is not written at
    /// all.
    /// </summary>
    [ProtoMember(4, IsRequired = false, Name=@"seedCode", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(int))]
    public int seedCode
    {
      get { return _seedCode; }
      set { _seedCode = value; }
    }

    private bool _genSeed = false;

    [ProtoMember(5, IsRequired = false, Name=@"genSeed", DataFormat = DataFormat.Default)]
    [System.ComponentModel.DefaultValue(default(bool))]
    public bool genSeed
    {
      get { return _genSeed; }
      set { _genSeed = value; }
    }

    private int _eventType;

    [System.ComponentModel.DefaultValue(default(int))]
    [ProtoMember(6, IsRequired = false, Name=@"eventType", DataFormat = DataFormat.TwosComplement)]
    public int eventType
    {
      get { return _eventType; }
      set { _eventType = value; }
    }

    [global::System.ComponentModel.DefaultValue("")]
    [ProtoMember(7, IsRequired = false, Name=@"eventDesc", DataFormat = DataFormat.Default)]
    public string eventDesc
    {
      get { return _eventDesc; }
      set { _eventDesc = value; }
    }

    private string _eventUrl = "";

    [global::System.ComponentModel.DefaultValue("")]
    [ProtoMember(8, IsRequired = false, Name=@"eventUrl", DataFormat = DataFormat.Default)]
    public string eventUrl
    {
      get { return _eventUrl; }
      set { _eventUrl = value; }
    }

    /// <summary>
    /// Uses the same get-only pattern as smsNap: each string in the list goes out as its own tag-9
    /// entry, in list order.
    /// </summary>
    private readonly List<string> _lstDisableGame = new List<string>();

    [ProtoMember(9, Name=@"lstDisableGame", DataFormat = DataFormat.Default)]
    public List<string> lstDisableGame
    {
      get { return _lstDisableGame; }
    }

    private string _authentic = "";

    [ProtoMember(10, IsRequired = false, Name=@"authentic", DataFormat = DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string authentic
    {
      get { return _authentic; }
      set { _authentic = value; }
    }

    /// <summary>
    /// Uses the same SmsSyntax type as the smsNap entries but holds a single optional value, and
    /// null leaves tag 11 off the wire.
    /// </summary>
    private SmsSyntax _vipSMS = null;

    [global::System.ComponentModel.DefaultValue(null)]
    [ProtoMember(11, IsRequired = false, Name=@"vipSMS", DataFormat = DataFormat.Default)]
    public SmsSyntax vipSMS
    {
      get { return _vipSMS; }
      set { _vipSMS = value; }
    }

    private bool _thecao = false;

    [ProtoMember(12, IsRequired = false, Name=@"thecao", DataFormat = DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(false)]
    public bool thecao
    {
      get { return _thecao; }
      set { _thecao = value; }
    }

    private string _vipMsg = "";

    [ProtoMember(13, IsRequired = false, Name=@"vipMsg", DataFormat = DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string vipMsg
    {
      get { return _vipMsg; }
      set { _vipMsg = value; }
    }

    private string _lagInfor = "";

    [ProtoMember(14, IsRequired = false, Name=@"lagInfor", DataFormat = DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string lagInfor
    {
      get { return _lagInfor; }
      set { _lagInfor = value; }
    }

    private bool _hasKM = false;

    [global::System.ComponentModel.DefaultValue(false)]
    [ProtoMember(15, IsRequired = false, Name=@"hasKM", DataFormat = DataFormat.Default)]
    public bool hasKM
    {
      get { return _hasKM; }
      set { _hasKM = value; }
    }

    private int _payment;

    [global::System.ComponentModel.DefaultValue(default(int))]
    [ProtoMember(16, IsRequired = false, Name=@"payment", DataFormat = DataFormat.TwosComplement)]
    public int payment
    {
      get { return _payment; }
      set { _payment = value; }
    }

    private int _unreadMsg;

    [ProtoMember(17, IsRequired = false, Name=@"unreadMsg", DataFormat = DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int unreadMsg
    {
      get { return _unreadMsg; }
      set { _unreadMsg = value; }
    }
    /// <summary>
    /// GetExtensionObject creates this lazily, so it stays null until unknown fields are read or an
    /// extension is requested with createIfMissing set to true.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
