/*
 * Defines protobuf-net contracts that describe players, rooms and game results. ExperienceInfo
 * holds a player's record, GambPlayer describes one seated player, and GambPlayerResult holds one
 * player's outcome. GambResultResponse wraps a list of GambPlayerResult messages together with the
 * host's name, and GambRoom describes a room. Every numeric field uses ZigZag encoding, and every
 * class keeps an extension buffer so that fields this build does not know survive being read and
 * written again. The classes share no state; the only link between them is GambResultResponse
 * nesting GambPlayerResult.
 */
namespace rallator.proto {

  using global::System;
  using global::System.ComponentModel;
  using global::System.Collections;
  using global::System.Collections.Generic;
  using global::ProtoBuf;

  /// <summary>
  /// The first five fields are required, so they are written even when they hold zero. The last
  /// three are dropped from the wire whenever they equal their declared default.
  /// </summary>
  [Serializable, ProtoContract(Name="ExperienceInfo")]
  public class ExperienceInfo : IExtensible {
	  	private int _level;
		/// <summary>
		/// ZigZag maps signed values to unsigned before varint encoding (0→0, -1→1, 1→2, -2→3). A
		/// small negative number therefore takes one byte instead of the ten that a plain varint of
		/// a negative value needs.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name="level", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}
  
	  	private int _looseMatch;
		[ProtoMember(2, IsRequired = true, Name="looseMatch", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public int looseMatch
		{
			get { return _looseMatch; }
			set { _looseMatch = value; }
		}
  
	  	private int _winMatch;
		[ProtoMember(3, IsRequired = true, Name="winMatch", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public int winMatch
		{
			get { return _winMatch; }
			set { _winMatch = value; }
		}
  
	  	private int _rate;
		[ProtoMember(4, IsRequired = true, Name="rate", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public int rate
		{
			get { return _rate; }
			set { _rate = value; }
		}
  
	  	/// <summary>
	  	/// Has no initializer, so a freshly built instance holds null here until it is set. The
	  	/// optional strings below start as "" instead.
	  	/// </summary>
	  	private string _gameTitle;
		[ProtoMember(5, IsRequired = true, Name="gameTitle", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string gameTitle
		{
			get { return _gameTitle; }
			set { _gameTitle = value; }
		}
  
	  	/// <summary>
	  	/// Starting at "" and declaring "" as the default means an empty value is not written. A
	  	/// reader that finds the field absent keeps its own "", so empty and missing look the same
	  	/// after a round trip.
	  	/// </summary>
	  	private string _experience = "";
		[DefaultValue("")]
		[ProtoMember(6, IsRequired = false, Name="experience", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string experience
		{
			get { return _experience; }
			set { _experience = value; }
		}
  
	  	private string _deuceMatch = "";
		[DefaultValue("")]
		[ProtoMember(7, IsRequired = false, Name="deuceMatch", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string deuceMatch
		{
			get { return _deuceMatch; }
			set { _deuceMatch = value; }
		}
  
	  	/// <summary>
	  	/// Because the default is 0 and the field is not required, a medal of 0 is omitted. The
	  	/// receiver cannot tell 0 apart from a sender that never set it.
	  	/// </summary>
	  	private int _medal;
		[DefaultValue(default(int))]
		[ProtoMember(8, IsRequired = false, Name="medal", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public int medal
		{
			get { return _medal; }
			set { _medal = value; }
		}

    /// <summary>
    /// Holds wire fields that this class has no member for. Extensible.GetExtensionObject creates
    /// the buffer lazily only when createIfMissing is true, and protobuf-net writes the stored data
    /// back out, so unknown fields round-trip.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// The required fields (id, username, gender, seatPosition, balance, the three status ints and
  /// balanceVip) are always written. The optional fields, grouped by prefixes such as bacay, tl,
  /// phom, olp and poker, are written only when they differ from their defaults.
  /// </summary>
  [Serializable, ProtoContract(Name="GambPlayer")]
  public class GambPlayer : IExtensible {
	  	/// <summary>
	  	/// The wire carries only the tag number, never the property or Name text. Renaming a
	  	/// property keeps peers compatible, but renumbering a tag breaks compatibility.
	  	/// </summary>
	  	private int _id;
		[ProtoMember(1, IsRequired = true, Name="id", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}
  
	  	private string _username;
		[ProtoMember(2, IsRequired = true, Name="username", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string username
		{
			get { return _username; }
			set { _username = value; }
		}
  
	  	private int _gender;
		[ProtoMember(3, IsRequired = true, Name="gender", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public int gender
		{
			get { return _gender; }
			set { _gender = value; }
		}
  
	  	/// <summary>
	  	/// This is a getter-only list that protobuf-net fills by adding to the existing instance.
	  	/// Deserializing into an object that already holds items appends to them rather than
	  	/// replacing them. The member is not marked packed, so each element gets its own tag plus a
	  	/// ZigZag varint.
	  	/// </summary>
	  	private readonly List<int> _lstAvatarId = new List<int>();
		[ProtoMember(4, Name="lstAvatarId", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public List<int> lstAvatarId
		{
			get { return _lstAvatarId; }
		}
  
	  	private int _seatPosition;
		[ProtoMember(5, IsRequired = true, Name="seatPosition", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public int seatPosition
		{
			get { return _seatPosition; }
			set { _seatPosition = value; }
		}
  
	  	/// <summary>
	  	/// Balance is a long, so ZigZag uses its 64-bit form. A value such as -5 still fits in one
	  	/// byte (encoded as 9), while very large magnitudes take up to ten bytes.
	  	/// </summary>
	  	private long _balance;
		[ProtoMember(6, IsRequired = true, Name="balance", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public long balance
		{
			get { return _balance; }
			set { _balance = value; }
		}
  
	  	/// <summary>
	  	/// isHost, isReady and isPlaying are plain ints rather than bools. Whatever value the
	  	/// sender sets arrives unchanged, and nothing here limits them to two states.
	  	/// </summary>
	  	private int _isHost;
		[ProtoMember(7, IsRequired = true, Name="isHost", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public int isHost
		{
			get { return _isHost; }
			set { _isHost = value; }
		}
  
	  	private int _isReady;
		[ProtoMember(8, IsRequired = true, Name="isReady", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public int isReady
		{
			get { return _isReady; }
			set { _isReady = value; }
		}
  
	  	private int _isPlaying;
		[ProtoMember(9, IsRequired = true, Name="isPlaying", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public int isPlaying
		{
			get { return _isPlaying; }
			set { _isPlaying = value; }
		}
  
	  	/// <summary>
	  	/// An optional long with default 0. A blind of 0 is not sent, so the reader keeps its
	  	/// initial 0.
	  	/// </summary>
	  	private long _blind;
		[DefaultValue(default(long))]
		[ProtoMember(10, IsRequired = false, Name="blind", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public long blind
		{
			get { return _blind; }
			set { _blind = value; }
		}
  
	  	/// <summary>
	  	/// This list follows the same rules as lstAvatarId: it has no setter, it is appended to on
	  	/// read, and each item is written unpacked. The same holds for the phom lists and userCard
	  	/// below.
	  	/// </summary>
	  	private readonly List<int> _bacayLstShowCard = new List<int>();
		[ProtoMember(11, Name="bacayLstShowCard", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public List<int> bacayLstShowCard
		{
			get { return _bacayLstShowCard; }
		}
  
	  	private int _tlNumCardLeft;
		[DefaultValue(default(int))]
		[ProtoMember(12, IsRequired = false, Name="tlNumCardLeft", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public int tlNumCardLeft
		{
			get { return _tlNumCardLeft; }
			set { _tlNumCardLeft = value; }
		}
  
	  	private readonly List<int> _phomLstPlayCard = new List<int>();
		[ProtoMember(13, Name="phomLstPlayCard", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public List<int> phomLstPlayCard
		{
			get { return _phomLstPlayCard; }
		}
  
	  	private readonly List<int> _phomLstStealCard = new List<int>();
		[ProtoMember(14, Name="phomLstStealCard", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public List<int> phomLstStealCard
		{
			get { return _phomLstStealCard; }
		}
  
	  	private readonly List<int> _phomLstShowCard = new List<int>();
		[ProtoMember(15, Name="phomLstShowCard", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public List<int> phomLstShowCard
		{
			get { return _phomLstShowCard; }
		}
  
	  	private int _olpCurrentAnswer;
		[DefaultValue(default(int))]
		[ProtoMember(16, IsRequired = false, Name="olpCurrentAnswer", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public int olpCurrentAnswer
		{
			get { return _olpCurrentAnswer; }
			set { _olpCurrentAnswer = value; }
		}
  
	  	private int _olpPoint;
		[DefaultValue(default(int))]
		[ProtoMember(17, IsRequired = false, Name="olpPoint", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public int olpPoint
		{
			get { return _olpPoint; }
			set { _olpPoint = value; }
		}
  
	  	private int _quiter;
		[DefaultValue(default(int))]
		[ProtoMember(18, IsRequired = false, Name="quiter", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public int quiter
		{
			get { return _quiter; }
			set { _quiter = value; }
		}
  
	  	private int _isUpBo;
		[DefaultValue(default(int))]
		[ProtoMember(19, IsRequired = false, Name="isUpBo", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public int isUpBo
		{
			get { return _isUpBo; }
			set { _isUpBo = value; }
		}
  
	  	/// <summary>
	  	/// An empty avatar string is omitted. A reader that never sees the field keeps "", not
	  	/// null.
	  	/// </summary>
	  	private string _imgAvatar = "";
		[DefaultValue("")]
		[ProtoMember(20, IsRequired = false, Name="imgAvatar", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string imgAvatar
		{
			get { return _imgAvatar; }
			set { _imgAvatar = value; }
		}
  
	  	/// <summary>
	  	/// Shares the name level with ExperienceInfo.level but has its own tag number within this
	  	/// class. Here it is optional and omitted when 0, whereas ExperienceInfo.level is required.
	  	/// </summary>
	  	private int _level;
		[DefaultValue(default(int))]
		[ProtoMember(21, IsRequired = false, Name="level", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}
  
	  	private readonly List<int> _userCard = new List<int>();
		[ProtoMember(22, Name="userCard", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public List<int> userCard
		{
			get { return _userCard; }
		}
  
	  	private string _screenName = "";
		[DefaultValue("")]
		[ProtoMember(23, IsRequired = false, Name="screenName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string screenName
		{
			get { return _screenName; }
			set { _screenName = value; }
		}
  
	  	private long _pokerMoney;
		[DefaultValue(default(long))]
		[ProtoMember(24, IsRequired = false, Name="pokerMoney", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public long pokerMoney
		{
			get { return _pokerMoney; }
			set { _pokerMoney = value; }
		}
  
	  	private int _pokerStatus;
		[DefaultValue(default(int))]
		[ProtoMember(25, IsRequired = false, Name="pokerStatus", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public int pokerStatus
		{
			get { return _pokerStatus; }
			set { _pokerStatus = value; }
		}
  
	  	private long _pokerPotMoney;
		[DefaultValue(default(long))]
		[ProtoMember(26, IsRequired = false, Name="pokerPotMoney", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public long pokerPotMoney
		{
			get { return _pokerPotMoney; }
			set { _pokerPotMoney = value; }
		}
  
	  	private string _desc = "";
		[DefaultValue("")]
		[ProtoMember(27, IsRequired = false, Name="desc", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string desc
		{
			get { return _desc; }
			set { _desc = value; }
		}
  
	  	private int _star;
		[DefaultValue(default(int))]
		[ProtoMember(28, IsRequired = false, Name="star", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public int star
		{
			get { return _star; }
			set { _star = value; }
		}
  
	  	/// <summary>
	  	/// Required even though it comes after a run of optional fields. Declaration order does not
	  	/// affect encoding; only the tag number identifies the field.
	  	/// </summary>
	  	private long _balanceVip;
		[ProtoMember(29, IsRequired = true, Name="balanceVip", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public long balanceVip
		{
			get { return _balanceVip; }
			set { _balanceVip = value; }
		}

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// username, balance and money are always written; point, lstCardId, position, tlThoi and
  /// bigWinner are written only when they hold non-default values. Any list in lstCardId is
  /// appended to on read, like the lists in GambPlayer.
  /// </summary>
  [Serializable, ProtoContract(Name="GambPlayerResult")]
  public class GambPlayerResult : IExtensible {
	  
	  	private string _username;
		[ProtoMember(1, IsRequired = true, Name="username", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string username
		{
			get { return _username; }
			set { _username = value; }
		}
  
	  	private long _balance;
		[ProtoMember(2, IsRequired = true, Name="balance", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public long balance
		{
			get { return _balance; }
			set { _balance = value; }
		}
  
	  	private long _money;
		[ProtoMember(3, IsRequired = true, Name="money", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public long money
		{
			get { return _money; }
			set { _money = value; }
		}
  
	  	private int _point;
		[DefaultValue(default(int))]
		[ProtoMember(4, IsRequired = false, Name="point", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public int point
		{
			get { return _point; }
			set { _point = value; }
		}
  
	  	private readonly List<int> _lstCardId = new List<int>();
		[ProtoMember(5, Name="lstCardId", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public List<int> lstCardId
		{
			get { return _lstCardId; }
		}
  
	  	/// <summary>
	  	/// position is a long here, while GambPlayer.seatPosition is an int. Moving a value from
	  	/// this field into seatPosition needs an explicit narrowing cast.
	  	/// </summary>
	  	private long _position;
		[DefaultValue(default(long))]
		[ProtoMember(6, IsRequired = false, Name="position", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public long position
		{
			get { return _position; }
			set { _position = value; }
		}
  
	  	private int _tlThoi;
		[DefaultValue(default(int))]
		[ProtoMember(7, IsRequired = false, Name="tlThoi", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public int tlThoi
		{
			get { return _tlThoi; }
			set { _tlThoi = value; }
		}
  
	  	private int _bigWinner;
		[DefaultValue(default(int))]
		[ProtoMember(8, IsRequired = false, Name="bigWinner", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public int bigWinner
		{
			get { return _bigWinner; }
			set { _bigWinner = value; }
		}

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Each entry in lstResult is written as its own length-delimited nested GambPlayerResult in list
  /// order, so a reader rebuilds the list in the same order.
  /// </summary>
  [Serializable, ProtoContract(Name="GambResultResponse")]
  public class GambResultResponse : IExtensible {
	  	/// <summary>
	  	/// Getter-only, so merging a second message into the same instance adds its results after
	  	/// the existing ones.
	  	/// </summary>
	  	private readonly List<GambPlayerResult> _lstResult = new List<GambPlayerResult>();
		[ProtoMember(1, Name="lstResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<GambPlayerResult> lstResult
		{
			get { return _lstResult; }
		}
  
	  	/// <summary>
	  	/// An empty host name is not written, and the reader's field stays "".
	  	/// </summary>
	  	private string _hostPlayer = "";
		[DefaultValue("")]
		[ProtoMember(2, IsRequired = false, Name="hostPlayer", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string hostPlayer
		{
			get { return _hostPlayer; }
			set { _hostPlayer = value; }
		}
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Only id is required. name, rate, gameType and number are left off the wire whenever they equal
  /// "" or 0, so a room with rate 0 arrives looking unset.
  /// </summary>
  [Serializable, ProtoContract(Name="GambRoom")]
  public class GambRoom : IExtensible {
	  	private int _id;
		[ProtoMember(1, IsRequired = true, Name="id", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}
  
	  	private string _name = "";
		[DefaultValue("")]
		[ProtoMember(2, IsRequired = false, Name="name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}
  
	  	private int _rate;
		[DefaultValue(default(int))]
		[ProtoMember(3, IsRequired = false, Name="rate", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public int rate
		{
			get { return _rate; }
			set { _rate = value; }
		}
  
	  	private string _gameType = "";
		[DefaultValue("")]
		[ProtoMember(4, IsRequired = false, Name="gameType", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string gameType
		{
			get { return _gameType; }
			set { _gameType = value; }
		}
  
	  	private int _number;
		[DefaultValue(default(int))]
		[ProtoMember(5, IsRequired = false, Name="number", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public int number
		{
			get { return _number; }
			set { _number = value; }
		}

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
