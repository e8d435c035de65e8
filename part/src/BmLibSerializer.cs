/*
 * Wraps protobuf-net's default RuntimeTypeModel to write an object to a stream and read one back
 * by type.
 */
using System;
using System.IO;
using ProtoBuf.Meta;

public class BmLibSerializer
{
	public void Serialize(Stream stream, object obj)
	{
		RuntimeTypeModel.Default.Serialize(stream, obj);
	}

	public object Deserialize(Stream stream, object value, Type type)
	{
		return RuntimeTypeModel.Default.Deserialize(stream, value, type);
	}
}
