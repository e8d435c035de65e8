/*
 * Bundles a repeated list of PhomSendCard sub-messages at tag 1 with required username and turn
 * strings at tags 2 and 3. Each list item is written as a separate length-prefixed tag-1 entry, so
 * an empty list puts no tag 1 on the wire.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

namespace rallator.proto
{

  [Serializable, ProtoContract(Name=@"PhomSendCardResponse")]
  public class PhomSendCardResponse : IExtensible
  {
    private readonly List<PhomSendCard> _lstSendCard = new List<PhomSendCard>();

    [ProtoMember(1, Name=@"lstSendCard", DataFormat = DataFormat.Default)]
    public List<PhomSendCard> lstSendCard
    {
      get { return _lstSendCard; }
    }

    private string _username;

    [ProtoMember(2, IsRequired = true, Name=@"username", DataFormat = DataFormat.Default)]
    public string username
    {
      get { return _username; }
      set { _username = value; }
    }

    /// <summary>
    /// Starts as null, unlike the turn field in PhomListBo, which starts as "".
    /// </summary>
    private string _turn;

    [ProtoMember(3, IsRequired = true, Name=@"turn", DataFormat = DataFormat.Default)]
    public string turn
    {
      get { return _turn; }
      set { _turn = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
