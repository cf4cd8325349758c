namespace Devart.SytaTor.Compare.Cache
{
	/// <summary>
	/// The cache layout of one compared column: its type code (of the serializer), whether its
	/// values have a fixed size, their size in the record and their largest size (-1: no limit).
	/// </summary>
	public class CacheColumnInfo
	{
		public byte DataType { get; set; }

		public bool IsFixedSize { get; set; }

		public bool IsNullable { get; set; }

		public int DataSize { get; set; }

		public int MaxSize { get; set; }
	}
}
