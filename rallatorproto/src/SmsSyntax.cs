/*
 * Holds one SMS syntax entry: a required integer service number at tag 1, a required service code
 * string at tag 2 and an optional tag string at tag 3. LoginResponse uses this type both in its
 * smsNap list and as its single vipSMS value.
 */
using System;
using ProtoBuf;

namespace rallator.proto
{

  [Serializable, ProtoContract(Name=@"SmsSyntax")]
  public class SmsSyntax : IExtensible
  {
    private int _serviceNumber;

    [ProtoMember(1, IsRequired = true, Name=@"serviceNumber", DataFormat = DataFormat.TwosComplement)]
    public int serviceNumber
    {
      get { return _serviceNumber; }
      set { _serviceNumber = value; }
    }

    private string _serviceCode;

    [ProtoMember(2, IsRequired = true, Name=@"serviceCode", DataFormat = DataFormat.Default)]
    public string serviceCode
    {
      get { return _serviceCode; }
      set { _serviceCode = value; }
    }

    /// <summary>
    /// Starts as "" to match the DefaultValue, so an empty tag is never written.
    /// </summary>
    private string _tag = "";

    [ProtoMember(3, IsRequired = false, Name=@"tag", DataFormat = DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string tag
    {
      get { return _tag; }
      set { _tag = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
