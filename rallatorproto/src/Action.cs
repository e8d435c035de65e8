/*
 * Carries one integer selector and an opaque byte payload as a protobuf-net message. The bytes
 * pass through untouched, so decoding them is left to whatever code reads the service value.
 */
namespace rallator.proto {

  using global::System;
  using global::System.ComponentModel;
  using global::System.Collections;
  using global::System.Collections.Generic;
  using global::ProtoBuf;

  [Serializable, ProtoContract(Name="Action")]
  public class Action : IExtensible {
	  
	  	private int _service;
		[ProtoMember(1, IsRequired = false, Name="service", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		[DefaultValue(default(int))]
		public int service
		{
			get { return _service; }
			set { _service = value; }
		}
  
	  	/// <summary>
	  	/// Starts as null. protobuf-net leaves a null array off the wire, so a reader that never
	  	/// sees the field keeps null rather than an empty array.
	  	/// </summary>
	  	private byte[] _data;
		[DefaultValue(default(byte[]))]
		[ProtoMember(2, IsRequired = false, Name="data", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public byte[] data
		{
			get { return _data; }
			set { _data = value; }
		}

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
