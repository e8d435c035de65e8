/*
 * Defines small shared protobuf-net messages. Avatar describes an avatar item by id, name, image
 * and price. CommonInt wraps one long, CommonString wraps one string, and CommonVectorValue wraps
 * a list of longs and a list of strings, so a lone value or list can be sent wherever a whole
 * message is expected. Each class keeps an extension buffer for unknown fields.
 */
namespace rallator.proto {

  using global::System;
  using global::System.ComponentModel;
  using global::System.Collections;
  using global::System.Collections.Generic;
  using global::ProtoBuf;

  /// <summary>
  /// All four fields are required, so each one is written even when it is zero.
  /// </summary>
  [Serializable, ProtoContract(Name="Avatar")]
  public class Avatar : IExtensible {
	  
	  	private int _id;
		[ProtoMember(1, IsRequired = true, Name="id", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}
  
	  	private string _name;
		[ProtoMember(2, IsRequired = true, Name="name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}
  
	  	private string _image;
		[ProtoMember(3, IsRequired = true, Name="image", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string image
		{
			get { return _image; }
			set { _image = value; }
		}
  
	  	private int _price;
		[ProtoMember(4, IsRequired = true, Name="price", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public int price
		{
			get { return _price; }
			set { _price = value; }
		}

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Despite the class name, value is a 64-bit long with ZigZag encoding. It holds numbers beyond
  /// int range, so reading it into an int needs a cast.
  /// </summary>
  [Serializable, ProtoContract(Name="CommonInt")]
  public class CommonInt : IExtensible {
	  
	  	private long _value;
		[ProtoMember(1, IsRequired = true, Name="value", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public long value
		{
			get { return _value; }
			set { _value = value; }
		}

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [Serializable, ProtoContract(Name="CommonString")]
  public class CommonString : IExtensible {
	  	private string _value;
		[ProtoMember(1, IsRequired = true, Name="value", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string value
		{
			get { return _value; }
			set { _value = value; }
		}

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [Serializable, ProtoContract(Name="CommonVectorValue")]
  public class CommonVectorValue : IExtensible {
	  	/// <summary>
	  	/// The two lists are independent: nothing ties their lengths together or pairs their items.
	  	/// Both are getter-only and filled by appending during deserialization.
	  	/// </summary>
	  	private readonly List<long> _lstIntValue = new List<long>();
		[ProtoMember(1, Name="lstIntValue", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public List<long> lstIntValue
		{
			get { return _lstIntValue; }
		}
  
	  	private readonly List<string> _lstStringValue = new List<string>();
		[ProtoMember(2, Name="lstStringValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<string> lstStringValue
		{
			get { return _lstStringValue; }
		}

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
