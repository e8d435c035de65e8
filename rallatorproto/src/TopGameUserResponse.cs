/*
 * Returns a repeated list of GameTopUser sub-messages at tag 1 together with an optional integer
 * type at tag 2.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

namespace rallator.proto
{

  [Serializable, ProtoContract(Name=@"TopGameUserResponse")]
  public class TopGameUserResponse : IExtensible
  {
    private readonly List<GameTopUser> _lstGame = new List<GameTopUser>();

    [ProtoMember(1, Name=@"lstGame", DataFormat = DataFormat.Default)]
    public List<GameTopUser> lstGame
    {
      get { return _lstGame; }
    }

    /// <summary>
    /// A type of 0 matches the DefaultValue and is omitted, and a reader that sees no tag 2 keeps
    /// the field's starting value of 0.
    /// </summary>
    private int _type;

    [ProtoMember(2, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
