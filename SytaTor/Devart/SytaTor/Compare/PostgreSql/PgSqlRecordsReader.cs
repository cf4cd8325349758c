/*
 * Reads compared PostgreSQL records, routing provider-specific column types through dedicated
 * PgSqlDataReader getters and treating bit and array columns as large objects. ReadValue picks a
 * getter by the cached column's type code, then folds every null form into DBNull.Value. For bit
 * columns, ReadLobBytes renders each bit as a '0' or '1' UTF-16 character, so byte offsets and
 * lengths map to bit positions at two bytes per bit.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Data.SqlTypes;
using System.Linq;
using System.Runtime.CompilerServices;
using Devart.Data.PostgreSql;
using Devart.SytaTor.Compare.Cache;

namespace Devart.SytaTor.Compare.PostgreSql
{
    public class PgSqlRecordsReader: RecordsReader
    {
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override bool IsLobType(CacheColumnInfo column)
        {
			return base.IsLobType(column) || column.DataType == 22 /*bit type */|| column.DataType == 23 /* array */;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override object ReadValue(DbDataReader reader, Record record, int compareColumnIndex, int readerColumnIndex, int cacheColumnIndex, int infoColumnOrdinal)
        {
		    var reader1 = ((PgSqlDataReader) reader);
			object value;
			switch (this.columnsInfo.Columns[cacheColumnIndex].DataType)
            {
				case 26:
					value = reader1.GetPgSqlTime(readerColumnIndex);
					break;
				case 23:
					value = reader1.GetPgSqlArray(readerColumnIndex);
					break;
				case 24:
					value = reader1.GetPgSqlInet(readerColumnIndex);
					break;
				case 25:
					value = reader1.GetPgSqlMacAddr(readerColumnIndex);
					break;
				case 21:
					value = reader1.GetPgSqlInterval(readerColumnIndex);
					break;
				default:
					value = base.ReadValue(reader, record, compareColumnIndex, readerColumnIndex, cacheColumnIndex, infoColumnOrdinal);
					break;
			}

			// Provider types implementing INullable report null through IsNull rather than as
			// DBNull, so both forms are normalized to DBNull.Value.
			var nullValue = value as INullable;
            return nullValue != null && nullValue.IsNull || Convert.IsDBNull(value)
						? DBNull.Value
						: value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override int ReadLobBytes(DbDataReader reader, int readerColumnIndex, long offset, byte[] buffer, int length)
        {
			// The cache column is located by the reader column's position in
			// schema.DataRowIndexes.
			var columnIndex = schema.DataRowIndexes.ToList().IndexOf(readerColumnIndex);
			if (this.columnsInfo.Columns[columnIndex].DataType == 22)
            {
				var bits = reader.GetValue(readerColumnIndex) as BitArray;
				// Example: offset 4 and length 6 give start 2 and end min(5, bits.Count), so bits
				// 2 to 4 become three characters and 6 bytes are returned.
				var start = (int) offset/2;
				var count = Math.Min(length / 2 + start, bits.Count);
				var sb = new System.Text.StringBuilder();
				for (var i = start; i < count; i++)
                {
					sb.Append(Convert.ToInt32(bits[i]));
				}

				System.Text.Encoding.Unicode.GetBytes(sb.ToString()).CopyTo(buffer, 0);
				return sb.Length * 2;
			}

			return base.ReadLobBytes(reader, readerColumnIndex, offset, buffer, length);
		}
	}
}
