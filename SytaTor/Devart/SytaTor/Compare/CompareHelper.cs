using System;
using System.Linq;
using Devart.SytaTor.Compare.Cache;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// Compares values as the record cache keeps them: two values of a column are equal when the
	/// serializer gives them the same bytes (text, large values and the provider's own types
	/// through their stored form), so a value read from each side compares alike whatever .NET
	/// type the side read it as.
	/// </summary>
	public class CompareHelper
	{
		/// <summary>
		/// A cache that keeps only the last value written, to get a blob's stored bytes.
		/// </summary>
		sealed class BlobCapture : IRecordsCache
		{
			public byte[] Data;

			public long WriteBlob(byte[] data)
			{
				Data = data;
				return 0;
			}

			public byte[] ReadBlob(long position, int length)
			{
				return Data;
			}
		}

		private readonly IDataSerializer serializer;

		public CompareHelper(IDataSerializer serializer)
		{
			this.serializer = serializer;
		}

		/// <summary>
		/// The bytes a value is compared by; null for a null value.
		/// </summary>
		public virtual byte[] GetBytes(object value, CacheColumnInfo column)
		{
			if (value == null || value is DBNull)
				return null;
			if (value is byte[])
				return (byte[])value;
			Type type = serializer.DataTypeToType(column.DataType);
			if (value.GetType() != type && value is IConvertible && typeof(IConvertible).IsAssignableFrom(type))
				value = Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
			if (!serializer.IsBlobType(column.DataType))
				return serializer.Serialize(null, value, column.DataType);
			BlobCapture capture = new BlobCapture();
			serializer.Serialize(capture, value, column.DataType);
			return capture.Data;
		}

		public bool AreEqual(object source, object target, CacheColumnInfo column)
		{
			byte[] left = GetBytes(source, column);
			byte[] right = GetBytes(target, column);
			return left == null ? right == null : right != null && left.SequenceEqual(right);
		}

		/// <summary>
		/// The text that identifies a record by its first keyCount values.
		/// </summary>
		public string GetKey(Record record, int keyCount, CacheColumnsInfo columns)
		{
			string[] parts = new string[keyCount];
			for (int i = 0; i < keyCount; i++)
			{
				byte[] bytes = GetBytes(record.Values[i], columns.Columns[i]);
				parts[i] = bytes == null ? "-" : Convert.ToBase64String(bytes);
			}
			return string.Join("|", parts);
		}
	}
}
