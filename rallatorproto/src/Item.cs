/*
 * Describes one item with a required id and quantity, optional name and desc text, and optional
 * expired, price, posX and posY ints. JoinRoomRpgResponse and ListAvatarResponse both carry lists
 * of it.
 */
namespace rallator.proto {
  [global::ProtoBuf.ProtoContract(Name = @"Item")]
  [global::System.Serializable]
  public class Item : global::ProtoBuf.IExtensible {
    /// <summary>
    /// id and quantity (member 4) are the only required members, and both are written even when 0.
    /// </summary>
    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// name and desc start as empty strings, which are skipped on write, so an absent member leaves
    /// them empty rather than null.
    /// </summary>
    private string _name = "";
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name {
      get { return _name; }
      set { _name = value; }
    }
    private string _desc = "";
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"desc", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string desc {
      get { return _desc; }
      set { _desc = value; }
    }
    private int _quantity;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"quantity", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int quantity {
      get { return _quantity; }
      set { _quantity = value; }
    }
    /// <summary>
    /// expired, price, posX and posY each default to 0 and are omitted when 0, so a reader gets 0
    /// for any that were not sent.
    /// </summary>
    private int _expired = default(int);
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"expired", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int expired {
      get { return _expired; }
      set { _expired = value; }
    }
    private int _price = default(int);
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"price", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int price {
      get { return _price; }
      set { _price = value; }
    }
    /// <summary>
    /// posX and posY are ordinary ints with no range check. Negative positions are stored as given
    /// and encoded as ten-byte varints.
    /// </summary>
    private int _posX = default(int);
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"posX", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int posX {
      get { return _posX; }
      set { _posX = value; }
    }
    private int _posY = default(int);
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"posY", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int posY {
      get { return _posY; }
      set { _posY = value; }
    }
    /// <summary>
    /// Unknown members are kept here, so re-serializing an Item read from a peer with more members
    /// does not drop them.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

}
