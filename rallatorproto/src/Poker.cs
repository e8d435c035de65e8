/*
 * Defines two protobuf-net messages for poker play. CommonPokerProto carries a list of card ints
 * and a list of money longs. DealHoleCards carries the dealer seat, the blind amounts and
 * positions, and lists of users, cards, turn values and usernames. Every collection here is a
 * getter-only list filled by appending, and every scalar is optional with a zero default, so zero
 * values are never sent.
 */
namespace rallator.proto {

  using global::System;
  using global::System.ComponentModel;
  using global::System.Collections;
  using global::System.Collections.Generic;
  using global::ProtoBuf;

  [Serializable, ProtoContract(Name="CommonPokerProto")]
  public class CommonPokerProto : IExtensible {
	  	/// <summary>
	  	/// aCard and aMoney are separate lists with no length check between them. Any pairing by
	  	/// index is left to the code that fills and reads them.
	  	/// </summary>
	  	private readonly List<int> _aCard = new List<int>();
		[ProtoMember(1, Name="aCard", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public List<int> aCard
		{
			get { return _aCard; }
		}
  
	  	private readonly List<long> _aMoney = new List<long>();
		[ProtoMember(2, Name="aMoney", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public List<long> aMoney
		{
			get { return _aMoney; }
		}
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [Serializable, ProtoContract(Name="DealHoleCards")]
  public class DealHoleCards : IExtensible {
	  	/// <summary>
	  	/// A dealerPosition of 0 is not written and the reader's field stays 0, so seat 0 and "not
	  	/// sent" arrive identically.
	  	/// </summary>
	  	private int _dealerPosition;
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name="dealerPosition", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public int dealerPosition
		{
			get { return _dealerPosition; }
			set { _dealerPosition = value; }
		}
  
	  	private long _smallBlind;
		[DefaultValue(default(long))]
		[ProtoMember(2, IsRequired = false, Name="smallBlind", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public long smallBlind
		{
			get { return _smallBlind; }
			set { _smallBlind = value; }
		}
  
	  	private long _bigBlind;
		[DefaultValue(default(long))]
		[ProtoMember(3, IsRequired = false, Name="bigBlind", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public long bigBlind
		{
			get { return _bigBlind; }
			set { _bigBlind = value; }
		}
  
	  	/// <summary>
	  	/// smallBlindPos is a single long, while bigBlindPos is a list of longs. The message can
	  	/// therefore carry several big-blind positions but only one small-blind position.
	  	/// </summary>
	  	private long _smallBlindPos;
		[DefaultValue(default(long))]
		[ProtoMember(4, IsRequired = false, Name="smallBlindPos", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public long smallBlindPos
		{
			get { return _smallBlindPos; }
			set { _smallBlindPos = value; }
		}
  
	  	private readonly List<long> _bigBlindPos = new List<long>();
		[ProtoMember(5, Name="bigBlindPos", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public List<long> bigBlindPos
		{
			get { return _bigBlindPos; }
		}
  
	  	private readonly List<int> _listUser = new List<int>();
		[ProtoMember(6, Name="listUser", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public List<int> listUser
		{
			get { return _listUser; }
		}
  
	  	private readonly List<int> _cards = new List<int>();
		[ProtoMember(7, Name="cards", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public List<int> cards
		{
			get { return _cards; }
		}
  
	  	private readonly List<long> _turn = new List<long>();
		[ProtoMember(8, Name="turn", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public List<long> turn
		{
			get { return _turn; }
		}
  
	  	/// <summary>
	  	/// Each username is written as a separate length-prefixed UTF-8 entry with its own tag, and
	  	/// the entries are read back in order.
	  	/// </summary>
	  	private readonly List<string> _aUsername = new List<string>();
		[ProtoMember(9, Name="aUsername", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<string> aUsername
		{
			get { return _aUsername; }
		}
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
