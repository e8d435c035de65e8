/*
 * Carries one message record as a protobuf-net contract, with required id, message, sender, date
 * and status fields and optional title and avatar strings. Wire tags, not declaration order,
 * identify each member, so reordering the properties changes nothing on the wire.
 */
using System;
using ProtoBuf;

namespace rallator.proto
{

  [Serializable, ProtoContract(Name=@"Message")]
  public class Message : IExtensible
  {
    private int _id;

    [ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }

    /// <summary>
    /// Unlike title and avatar, the required string fields have no initializer and start as null
    /// until they are set or read.
    /// </summary>
    private string _message;

    [ProtoMember(2, IsRequired = true, Name=@"message", DataFormat = DataFormat.Default)]
    public string message
    {
      get { return _message; }
      set { _message = value; }
    }

    private string _sender;

    [ProtoMember(3, IsRequired = true, Name=@"sender", DataFormat = DataFormat.Default)]
    public string sender
    {
      get { return _sender; }
      set { _sender = value; }
    }

    private string _title = "";

    /// <summary>
    /// Tags here run 1, 2, 3, 5, 6, 7, 8. Tag 4 is not bound, so a tag-4 field received on the wire
    /// lands in the extension object.
    /// </summary>
    [global::System.ComponentModel.DefaultValue("")]
    [ProtoMember(7, IsRequired = false, Name=@"title", DataFormat = DataFormat.Default)]
    public string title
    {
      get { return _title; }
      set { _title = value; }
    }

    private string _avatar = "";

    [ProtoMember(8, IsRequired = false, Name=@"avatar", DataFormat = DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string avatar
    {
      get { return _avatar; }
      set { _avatar = value; }
    }

    private string _date;

    [ProtoMember(5, IsRequired = true, Name=@"date", DataFormat = DataFormat.Default)]
    public string date
    {
      get { return _date; }
      set { _date = value; }
    }

    private int _status;

    /// <summary>
    /// Marked required, so it is written even when it holds 0.
    /// </summary>
    [ProtoMember(6, IsRequired = true, Name=@"status", DataFormat = DataFormat.TwosComplement)]
    public int status
    {
      get { return _status; }
      set { _status = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
