/*
 * Groups a repeated list of CommonVectorValue entries at tag 1 with two optional strings, userHa
 * and turn, at tags 2 and 3. Both strings start as "" to match their DefaultValue, so an empty
 * string is not written and a reader that sees neither tag keeps "".
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

namespace rallator.proto
{

  [Serializable, ProtoContract(Name=@"PhomListBo")]
  public class PhomListBo : IExtensible
  {
    /// <summary>
    /// Holds the unknown tags kept during reading, so they survive a round trip.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;

    private readonly List<CommonVectorValue> _listPhom = new List<CommonVectorValue>();

    [ProtoMember(1, Name=@"listPhom", DataFormat = DataFormat.Default)]
    public List<CommonVectorValue> listPhom
    {
      get { return _listPhom; }
    }

    private string _userHa = "";

    [global::System.ComponentModel.DefaultValue("")]
    [ProtoMember(2, IsRequired = false, Name=@"userHa", DataFormat = DataFormat.Default)]
    public string userHa
    {
      get { return _userHa; }
      set { _userHa = value; }
    }

    private string _turn = "";

    [ProtoMember(3, IsRequired = false, Name=@"turn", DataFormat = DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string turn
    {
      get { return _turn; }
      set { _turn = value; }
    }

    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
