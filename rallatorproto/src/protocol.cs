/*
 * Defines three protobuf-net message contracts (User, UserInfo and Version) that map C# properties
 * to numbered protobuf fields, so these objects can be written to and read from the protobuf wire
 * format. The number in each ProtoMember attribute identifies a field on the wire, not the
 * property name, so numbers and DataFormat must stay fixed for existing peers to keep reading the
 * data. Optional fields carrying a DefaultValue are left out when their value equals that default,
 * and a read that lacks them keeps the field initializer's value. Each class implements
 * IExtensible so that fields it does not recognize are kept in a private extension object and
 * written back out.
 */
namespace rallator.proto {
  using pb = global::ProtoBuf;
  using scg = global::System.Collections.Generic;

  /// <summary>
  /// Name sets the message name used when protobuf-net describes this contract; renaming the C#
  /// class does not change the wire data, which carries only field numbers.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"User")]
  [global::System.Serializable]
  public class User : pb::IExtensible {
    /// <summary>
    /// The deserializer builds an instance through this parameterless constructor and then assigns
    /// only the fields present in the input, so the field initializers below supply the values of
    /// absent fields.
    /// </summary>
    public User() {}

    /// <summary>
    /// No initializer, so a freshly constructed User has id 0 until it is set or read.
    /// </summary>
    private int _id;
    /// <summary>
    /// IsRequired = true makes protobuf-net write this field even when it is 0. With TwosComplement
    /// the int is a plain varint: 300 becomes the two bytes 0xAC 0x02, and a negative value takes
    /// ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id {
      get { return _id; }
      set { _id = value; }
    }

    /// <summary>
    /// Required but not initialized, so username is null on a new instance until it is assigned.
    /// </summary>
    private string _username;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"username", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string username {
      get { return _username; }
      set { _username = value; }
    }

    /// <summary>
    /// Nested message for field 3; null is the default, and with DefaultValue(null) a null value is
    /// simply not written.
    /// </summary>
    private CommonVectorValue _lstAvatarId = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"lstAvatarId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommonVectorValue lstAvatarId {
      get { return _lstAvatarId; }
      set { _lstAvatarId = value; }
    }

    /// <summary>
    /// A balance of 0 matches DefaultValue and is omitted from the output. A reader then gets 0
    /// back from this initializer, so 0 and "not sent" look the same.
    /// </summary>
    private long _balance = default(long);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"balance", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long balance {
      get { return _balance; }
      set { _balance = value; }
    }

    /// <summary>
    /// Has an initializer but no DefaultValue attribute; being required, gender is written even
    /// when it is 0.
    /// </summary>
    private int _gender = default(int);
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"gender", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int gender {
      get { return _gender; }
      set { _gender = value; }
    }

    private int _status = default(int);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int status {
      get { return _status; }
      set { _status = value; }
    }

    private int _online = default(int);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"online", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int online {
      get { return _online; }
      set { _online = value; }
    }

    private int _roomId = default(int);
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"roomId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int roomId {
      get { return _roomId; }
      set { _roomId = value; }
    }

    /// <summary>
    /// Optional strings start as "" and DefaultValue("") keeps an empty string off the wire, so a
    /// sender cannot tell a receiver that a value was explicitly cleared to empty.
    /// </summary>
    private string _roomName = "";
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"roomName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string roomName {
      get { return _roomName; }
      set { _roomName = value; }
    }

    private int _tableId = default(int);
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"tableId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int tableId {
      get { return _tableId; }
      set { _tableId = value; }
    }

    private string _tableName = "";
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"tableName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string tableName {
      get { return _tableName; }
      set { _tableName = value; }
    }

    private string _gameName = "";
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"gameName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string gameName {
      get { return _gameName; }
      set { _gameName = value; }
    }

    private int _god = default(int);
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"god", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int god {
      get { return _god; }
      set { _god = value; }
    }

    private int _winMatch = default(int);
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"winMatch", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int winMatch {
      get { return _winMatch; }
      set { _winMatch = value; }
    }

    private int _looseMatch = default(int);
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"looseMatch", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int looseMatch {
      get { return _looseMatch; }
      set { _looseMatch = value; }
    }

    /// <summary>
    /// From field 16 on, the field key no longer fits one byte: the key is (16 &lt;&lt; 3) | 0 =
    /// 128, which needs two varint bytes. Fields 1 to 15 use one-byte keys.
    /// </summary>
    private int _level = default(int);
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int level {
      get { return _level; }
      set { _level = value; }
    }

    /// <summary>
    /// A repeated field with a getter only: the list is created with the object and is never
    /// replaced, and the deserializer adds the elements it reads to it. Each element is written as
    /// its own length-delimited entry keyed (17 &lt;&lt; 3) | 2 = 138.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ExperienceInfo> _exp = new global::System.Collections.Generic.List<ExperienceInfo>();
    [global::ProtoBuf.ProtoMember(17, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public System.Collections.Generic.List<ExperienceInfo> exp {
      get { return _exp; }
    }

    private int _quiter = default(int);
    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"quiter", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int quiter {
      get { return _quiter; }
      set { _quiter = value; }
    }

    private string _guildName = "";
    [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"guildName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string guildName {
      get { return _guildName; }
      set { _guildName = value; }
    }

    private string _guildIcon = "";
    [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"guildIcon", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string guildIcon {
      get { return _guildIcon; }
      set { _guildIcon = value; }
    }

    private string _imgAvatar = "";
    [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"imgAvatar", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string imgAvatar {
      get { return _imgAvatar; }
      set { _imgAvatar = value; }
    }

    private string _experience = "";
    [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"experience", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string experience {
      get { return _experience; }
      set { _experience = value; }
    }

    private int _deuceMatch = default(int);
    [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"deuceMatch", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int deuceMatch {
      get { return _deuceMatch; }
      set { _deuceMatch = value; }
    }

    private string _mobile = "";
    [global::ProtoBuf.ProtoMember(24, IsRequired = false, Name=@"mobile", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string mobile {
      get { return _mobile; }
      set { _mobile = value; }
    }

    private string _userStatus = "";
    [global::ProtoBuf.ProtoMember(25, IsRequired = false, Name=@"userStatus", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string userStatus {
      get { return _userStatus; }
      set { _userStatus = value; }
    }

    private string _name = "";
    [global::ProtoBuf.ProtoMember(26, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string name {
      get { return _name; }
      set { _name = value; }
    }

    private string _relationship = "";
    [global::ProtoBuf.ProtoMember(27, IsRequired = false, Name=@"relationship", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string relationship {
      get { return _relationship; }
      set { _relationship = value; }
    }

    private string _birthday = "";
    [global::ProtoBuf.ProtoMember(28, IsRequired = false, Name=@"birthday", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string birthday {
      get { return _birthday; }
      set { _birthday = value; }
    }

    private string _address = "";
    [global::ProtoBuf.ProtoMember(29, IsRequired = false, Name=@"address", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string address {
      get { return _address; }
      set { _address = value; }
    }

    private string _addtionInfor = "";
    [global::ProtoBuf.ProtoMember(30, IsRequired = false, Name=@"addtionInfor", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string addtionInfor {
      get { return _addtionInfor; }
      set { _addtionInfor = value; }
    }

    private string _screenName = "";
    [global::ProtoBuf.ProtoMember(31, IsRequired = false, Name=@"screenName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string screenName {
      get { return _screenName; }
      set { _screenName = value; }
    }

    private string _session = "";
    [global::ProtoBuf.ProtoMember(32, IsRequired = false, Name=@"session", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string session {
      get { return _session; }
      set { _session = value; }
    }

    private string _email = "";
    [global::ProtoBuf.ProtoMember(33, IsRequired = false, Name=@"email", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string email {
      get { return _email; }
      set { _email = value; }
    }

    private int _star = default(int);
    [global::ProtoBuf.ProtoMember(34, IsRequired = false, Name=@"star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int star {
      get { return _star; }
      set { _star = value; }
    }

    /// <summary>
    /// A long, like balance; a value such as -5 is encoded as a ten-byte varint because
    /// TwosComplement does not zigzag.
    /// </summary>
    private long _balancevip = default(long);
    [global::ProtoBuf.ProtoMember(35, IsRequired = false, Name=@"balancevip", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long balancevip {
      get { return _balancevip; }
      set { _balancevip = value; }
    }

    /// <summary>
    /// Holds the raw data of fields this contract does not define; it stays null until protobuf-net
    /// asks for it with createIfMissing set.
    /// </summary>
    private pb::IExtension extensionObject;
    /// <summary>
    /// Explicit IExtensible implementation. Extensible.GetExtensionObject creates the store on
    /// demand through the ref parameter, so unknown fields read from the input are emitted again on
    /// serialization.
    /// </summary>
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Pairs a list of Item messages with a required balance. It uses the same field-number and
  /// unknown-field handling as User.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"UserInfo")]
  [global::System.Serializable]
  public class UserInfo : pb::IExtensible {
    public UserInfo() {}
    
    /// <summary>
    /// Field 1 is optional and repeated. An empty list writes nothing, and a read without field 1
    /// leaves it empty rather than null, because the readonly list is created with the object.
    /// </summary>
    private readonly global::System.Collections.Generic.List<Item> _lstItem = new global::System.Collections.Generic.List<Item>();
    [global::ProtoBuf.ProtoMember(1, Name=@"lstItem", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public System.Collections.Generic.List<Item> lstItem {
      get { return _lstItem; }
    }

    /// <summary>
    /// Required here, unlike User.balance, so a balance of 0 is still written as field 2.
    /// </summary>
    private long _balance = default(long);
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"balance", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long balance {
      get { return _balance; }
      set { _balance = value; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// All five string fields are required and have no initializer, so each is null on a new instance
  /// until assigned or read from the wire.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"Version")]
  [global::System.Serializable]
  public class Version : pb::IExtensible {
    public Version() {}

    /// <summary>
    /// Field 1 is read and written as a plain length-delimited UTF-8 string; DataFormat.Default
    /// adds no extra encoding.
    /// </summary>
    private string _versionRcmUpdate;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"versionRcmUpdate", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string versionRcmUpdate {
      get { return _versionRcmUpdate; }
      set { _versionRcmUpdate = value; }
    }

    private string _versionForceUpdate;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"versionForceUpdate", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string versionForceUpdate {
      get { return _versionForceUpdate; }
      set { _versionForceUpdate = value; }
    }

    private string _msgRcmUpdate;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"msgRcmUpdate", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string msgRcmUpdate {
      get { return _msgRcmUpdate; }
      set { _msgRcmUpdate = value; }
    }

    private string _msgForceUpdate;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"msgForceUpdate", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string msgForceUpdate {
      get { return _msgForceUpdate; }
      set { _msgForceUpdate = value; }
    }

    private string _wap;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"wap", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string wap {
      get { return _wap; }
      set { _wap = value; }
    }

    /// <summary>
    /// Same on-demand store for unrecognized fields as in User and UserInfo.
    /// </summary>
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
