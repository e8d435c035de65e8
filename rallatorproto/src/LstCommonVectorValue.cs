/*
 * Wraps a single repeated field at tag 1 that holds CommonVectorValue items in a get-only list,
 * which protobuf-net fills in place; unrecognised tags go to the extension object.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace rallator.proto
{

  [Serializable, ProtoContract(Name=@"LstCommonVectorValue")]
  public class LstCommonVectorValue : IExtensible
  {
    private ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// An empty list serializes as nothing, so an empty list and a missing list read back the same
    /// way.
    /// </summary>
    private readonly List<CommonVectorValue> _lstCommonVector = new List<CommonVectorValue>();

    [ProtoMember(1, Name=@"lstCommonVector", DataFormat = DataFormat.Default)]
    public List<CommonVectorValue> lstCommonVector
    {
      get { return _lstCommonVector; }
    }

    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
