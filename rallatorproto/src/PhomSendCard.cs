/*
 * Pairs a required target user name at tag 1 with a repeated list of integer card ids at tag 2.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

namespace rallator.proto
{

  [Serializable, ProtoContract(Name=@"PhomSendCard")]
  public class PhomSendCard : IExtensible
  {
    private string _toUser;

    [ProtoMember(1, IsRequired = true, Name=@"toUser", DataFormat = DataFormat.Default)]
    public string toUser
    {
      get { return _toUser; }
      set { _toUser = value; }
    }

    /// <summary>
    /// Each id goes out as its own tag-2 varint entry, in list order, and entries read from the
    /// wire are appended to this get-only list.
    /// </summary>
    private readonly List<int> _lstCardId = new List<int>();

    [ProtoMember(2, Name=@"lstCardId", DataFormat = DataFormat.TwosComplement)]
    public List<int> lstCardId
    {
      get { return _lstCardId; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
