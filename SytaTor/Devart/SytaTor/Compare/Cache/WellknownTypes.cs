namespace Devart.SytaTor.Compare.Cache
{
	/// <summary>
	/// The serializer's type codes of the .NET types every provider reads; providers number
	/// their own types from 20 on.
	/// </summary>
	public enum WellknownTypes : byte
	{
		Unknown = 0,
		Boolean = 1,
		Byte = 2,
		Int16 = 3,
		Int32 = 4,
		Int64 = 5,
		Single = 6,
		Double = 7,
		Decimal = 8,
		DateTime = 9,
		TimeSpan = 10,
		Guid = 11,
		String = 12,
		Binary = 13,
		Blob = 14,
		Xml = 15,
		Array = 16,
		BigInt = 17,
		DateTimeOffset = 18
	}
}
