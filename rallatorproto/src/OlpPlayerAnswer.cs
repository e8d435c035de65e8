/*
 * Describes the result of a player's answer: a required text field and three required integer
 * fields at tags 1 to 4, plus an optional nested OlpQuestion at tag 5. When nextQuestion is null
 * the serializer omits tag 5, and a reader leaves the property null.
 */
using System;
using ProtoBuf;

namespace rallator.proto
{

  [Serializable, ProtoContract(Name=@"OlpPlayerAnswer")]
  public class OlpPlayerAnswer : IExtensible
  {
    private string _userGiveAnswer;

    [ProtoMember(1, IsRequired = true, Name=@"userGiveAnswer", DataFormat = DataFormat.Default)]
    public string userGiveAnswer
    {
      get { return _userGiveAnswer; }
      set { _userGiveAnswer = value; }
    }

    private int _correct;

    /// <summary>
    /// IsRequired makes the serializer write correct, answer and moveNext even when they are 0, so
    /// a reader receives each of them explicitly.
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name=@"correct", DataFormat = DataFormat.TwosComplement)]
    public int correct
    {
      get { return _correct; }
      set { _correct = value; }
    }

    private int _answer;

    [ProtoMember(3, IsRequired = true, Name=@"answer", DataFormat = DataFormat.TwosComplement)]
    public int answer
    {
      get { return _answer; }
      set { _answer = value; }
    }

    private int _moveNext;

    [ProtoMember(4, IsRequired = true, Name=@"moveNext", DataFormat = DataFormat.TwosComplement)]
    public int moveNext
    {
      get { return _moveNext; }
      set { _moveNext = value; }
    }

    /// <summary>
    /// The nested question is serialized as a length-prefixed sub-message under tag 5.
    /// </summary>
    private OlpQuestion _nextQuestion = null;

    [global::System.ComponentModel.DefaultValue(null)]
    [ProtoMember(5, IsRequired = false, Name=@"nextQuestion", DataFormat = DataFormat.Default)]
    public OlpQuestion nextQuestion
    {
      get { return _nextQuestion; }
      set { _nextQuestion = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
