using System;

namespace Devart.SytaTor.Compare.Cache
{
	/// <summary>
	/// Turns the values a provider reads into type codes and bytes of the record cache, and back.
	/// </summary>
	public interface IDataSerializer
	{
		byte TypeToDataType(Type type);

		Type DataTypeToType(byte dataType);

		/// <summary>
		/// The size of a value of the type in a record; -1 for a value of variable length.
		/// </summary>
		int GetDataTypeSize(byte dataType);

		bool IsBlobType(byte dataType);

		/// <summary>
		/// The bytes of a value as the cache keeps it; two equal values give equal bytes.
		/// </summary>
		byte[] Serialize(IRecordsCache cache, object value, byte dataType);

		object Deserialize(IRecordsCache cache, byte[] data, byte dataType);
	}
}
