/*
 * Describes one pot: its money, the winner's money, an index and a repeated list of winner
 * positions. The list carries tag 4 but sits between tags 1 and 2 in the source; the wire tags
 * decide each member's identity, not declaration order.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

namespace rallator.proto
{

  [Serializable, ProtoContract(Name=@"SmallPotProto")]
  public class SmallPotProto : IExtensible
  {
    private long _potMoney = default(long);

    /// <summary>
    /// A potMoney of 0 equals the default and is omitted. Otherwise the value is a varint, so 1000
    /// costs two bytes and -1 costs ten.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(long))]
    [ProtoMember(1, IsRequired = false, Name=@"potMoney", DataFormat = DataFormat.TwosComplement)]
    public long potMoney
    {
      get { return _potMoney; }
      set { _potMoney = value; }
    }

    /// <summary>
    /// Positions are written as separate tag-4 varint entries, and reading appends them to this
    /// readonly list.
    /// </summary>
    private readonly List<int> _aWinnerPosition = new List<int>();

    [ProtoMember(4, Name=@"aWinnerPosition", DataFormat = DataFormat.TwosComplement)]
    public List<int> aWinnerPosition
    {
      get { return _aWinnerPosition; }
    }

    private long _winnerMoney = default(long);

    [ProtoMember(2, IsRequired = false, Name=@"winnerMoney", DataFormat = DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long winnerMoney
    {
      get { return _winnerMoney; }
      set { _winnerMoney = value; }
    }

    private int _index;

    [ProtoMember(3, IsRequired = false, Name=@"index", DataFormat = DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int index
    {
      get { return _index; }
      set { _index = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
