using System;
using System.Data.Common;
using System.IO;

namespace Devart.SytaTor.Compare.Cache
{
	/// <summary>
	/// Reads the rows of one side of a compared object into records: the compared columns'
	/// values in the order of the layout, large values (blobs) read in pieces as their bytes.
	/// A provider's reader reads its own types.
	/// </summary>
	public class RecordsReader
	{
		const int LobChunk = 8192;

		protected CacheColumnsInfo columnsInfo;
		protected RecordsSchema schema;
		protected IDataSerializer serializer;

		public void Initialize(CacheColumnsInfo columnsInfo, RecordsSchema schema, IDataSerializer serializer)
		{
			this.columnsInfo = columnsInfo;
			this.schema = schema;
			this.serializer = serializer;
		}

		/// <summary>
		/// The next row of the reader as a record, or null after the last row.
		/// </summary>
		public Record Read(DbDataReader reader)
		{
			if (!reader.Read())
				return null;
			Record record = new Record(schema.DataRowIndexes.Length);
			for (int i = 0; i < schema.DataRowIndexes.Length; i++)
			{
				int ordinal = schema.DataRowIndexes[i];
				record.Values[i] = reader.IsDBNull(ordinal) ? DBNull.Value
					: IsLobType(columnsInfo.Columns[i]) ? ReadLob(reader, ordinal)
					: ReadValue(reader, record, i, ordinal, i, ordinal);
			}
			return record;
		}

		protected virtual bool IsLobType(CacheColumnInfo column)
		{
			return !column.IsFixedSize || column.DataType == (byte)WellknownTypes.Blob;
		}

		/// <summary>
		/// The value as the serializer keeps the column's type code: the reader's value, or the
		/// provider's own value (a date as the provider's time stamp) where the code is the
		/// provider's type.
		/// </summary>
		protected virtual object ReadValue(DbDataReader reader, Record record, int compareColumnIndex, int readerColumnIndex, int cacheColumnIndex, int infoColumnOrdinal)
		{
			object value = reader.GetValue(readerColumnIndex);
			Type type = serializer.DataTypeToType(columnsInfo.Columns[cacheColumnIndex].DataType);
			return type.IsInstanceOfType(value) ? value : reader.GetProviderSpecificValue(readerColumnIndex);
		}

		object ReadLob(DbDataReader reader, int readerColumnIndex)
		{
			byte[] buffer = new byte[LobChunk];
			using (MemoryStream data = new MemoryStream())
			{
				int read;
				while ((read = ReadLobBytes(reader, readerColumnIndex, data.Length, buffer, buffer.Length)) > 0)
					data.Write(buffer, 0, read);
				return data.ToArray();
			}
		}

		/// <summary>
		/// Reads up to length bytes of the value from offset on into buffer: the bytes of binary
		/// data, the UTF-16 bytes of text (offset and length in bytes).
		/// </summary>
		protected virtual int ReadLobBytes(DbDataReader reader, int readerColumnIndex, long offset, byte[] buffer, int length)
		{
			if (reader.GetFieldType(readerColumnIndex) == typeof(byte[]))
				return (int)reader.GetBytes(readerColumnIndex, offset, buffer, 0, length);
			char[] chars = new char[length / 2];
			int count = (int)reader.GetChars(readerColumnIndex, offset / 2, chars, 0, chars.Length);
			return System.Text.Encoding.Unicode.GetBytes(chars, 0, count, buffer, 0);
		}
	}
}
