/*
 * Represents a question with a numeric id, its text and one CommonVectorValue holding the answers,
 * all three marked required at tags 1 to 3.
 */
using System;
using ProtoBuf;

namespace rallator.proto
{

  [Serializable, ProtoContract(Name=@"OlpQuestion")]
  public class OlpQuestion : IExtensible
  {
    private int _id;

    [ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }

    private string _content;

    [ProtoMember(2, IsRequired = true, Name=@"content", DataFormat = DataFormat.Default)]
    public string content
    {
      get { return _content; }
      set { _content = value; }
    }

    /// <summary>
    /// Starts as null even though it is marked required, so a newly built instance carries no
    /// answers until one is assigned.
    /// </summary>
    private CommonVectorValue _lstAnswer = null;

    [ProtoMember(3, IsRequired = true, Name=@"lstAnswer", DataFormat = DataFormat.Default)]
    public CommonVectorValue lstAnswer
    {
      get { return _lstAnswer; }
      set { _lstAnswer = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
