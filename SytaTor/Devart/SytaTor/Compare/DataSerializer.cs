/*
 * Converts values to and from the byte form kept in the record cache, keyed by a one-byte type
 * code. EnsureInitialized fills three tables on first use: fixed sizes, writer delegates and
 * reader delegates. Serialize and Deserialize then pick a table entry by code. Codes in blobTypes
 * are routed instead to SerializeBlob and DeserializeBlob, which store the value in the cache and
 * keep only a 16-byte reference. Variable-length values are a 4-byte length followed by the
 * payload, and derived serializers add codes by overriding DataTypesCount and the Initialize
 * methods.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Devart.SytaTor.Compare.Cache;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// Turns values into the bytes of the record cache and back, by type code: a size and a pair
	/// of delegates per code, and the codes whose values are kept beside the record (blobs). The
	/// codes of the .NET types are those of WellknownTypes; a provider's serializer adds its own.
	/// </summary>
	public abstract class DataSerializer : IDataSerializer
	{
		/// <summary>
		/// Also the initialization flag: EnsureInitialized assigns it last, so once it is non-null
		/// both delegate tables are already set.
		/// </summary>
		private int[] sizes;
		private SerializeDelegate[] serializers;
		private DeserializeDelegate[] deserializers;
		private readonly List<byte> blobTypes = new List<byte>();

		/// <summary>
		/// A type's position in this list is the code TypeToDataType returns; slot 0 is null so
		/// that no real type gets code 0.
		/// </summary>
		static readonly Type[] WellknownTypeList =
		{
			null, typeof(bool), typeof(byte), typeof(short), typeof(int), typeof(long), typeof(float), typeof(double),
			typeof(decimal), typeof(DateTime), typeof(TimeSpan), typeof(Guid), typeof(string), typeof(byte[])
		};

		/// <summary>
		/// How many type codes there are, the provider's included.
		/// </summary>
		protected virtual int DataTypesCount
		{
			// Arrays are sized to this count, so with the default DateTimeOffset is the highest
			// usable index; an override adding codes must raise it.
			get { return (int)WellknownTypes.DateTimeOffset + 1; }
		}

		protected IList<byte> BlobTypes
		{
			get { return blobTypes; }
		}

		private void EnsureInitialized()
		{
			if (sizes != null)
				return;
			// Tables are filled into locals and published only after every Initialize call has
			// run, so a half-built table is never visible through the fields.
			int[] values = new int[DataTypesCount];
			SerializeDelegate[] writers = new SerializeDelegate[DataTypesCount];
			DeserializeDelegate[] readers = new DeserializeDelegate[DataTypesCount];
			InitializeBlobTypesIndexes();
			InitializeDataTypesSizes(values);
			InitializeSerializeDelegates(writers);
			InitializeDeserializeDelegates(readers);
			serializers = writers;
			deserializers = readers;
			sizes = values;
		}

		protected virtual void InitializeBlobTypesIndexes()
		{
			blobTypes.Add((byte)WellknownTypes.Blob);
			blobTypes.Add((byte)WellknownTypes.Xml);
		}

		/// <summary>
		/// The size of each code's values; -1 for values of variable length.
		/// </summary>
		protected virtual unsafe void InitializeDataTypesSizes(int[] values)
		{
			// -1 marks a variable-length code; Serialize then sizes the buffer from the value
			// itself.
			for (int i = 0; i < values.Length; i++)
				values[i] = -1;
			values[(byte)WellknownTypes.Boolean] = sizeof(bool);
			values[(byte)WellknownTypes.Byte] = sizeof(byte);
			values[(byte)WellknownTypes.Int16] = sizeof(short);
			values[(byte)WellknownTypes.Int32] = sizeof(int);
			values[(byte)WellknownTypes.Int64] = sizeof(long);
			values[(byte)WellknownTypes.Single] = sizeof(float);
			values[(byte)WellknownTypes.Double] = sizeof(double);
			values[(byte)WellknownTypes.Decimal] = sizeof(decimal);
			values[(byte)WellknownTypes.DateTime] = sizeof(DateTime);
			values[(byte)WellknownTypes.TimeSpan] = sizeof(TimeSpan);
			values[(byte)WellknownTypes.Guid] = sizeof(Guid);
			values[(byte)WellknownTypes.DateTimeOffset] = sizeof(DateTimeOffset);
		}

		protected virtual unsafe void InitializeSerializeDelegates(SerializeDelegate[] delegates)
		{
			// Boolean, Decimal, Guid and DateTimeOffset are copied byte by byte from a local
			// through the Serialize helper.
			delegates[(byte)WellknownTypes.Boolean] = (val, buf, offset, byValue) => { bool v = (bool)val; Serialize((byte*)&v, sizeof(bool), buf + offset); return sizeof(bool); };
			delegates[(byte)WellknownTypes.Byte] = (val, buf, offset, byValue) => { buf[offset] = (byte)val; return 1; };
			delegates[(byte)WellknownTypes.Int16] = (val, buf, offset, byValue) => { *(short*)(buf + offset) = (short)val; return sizeof(short); };
			delegates[(byte)WellknownTypes.Int32] = (val, buf, offset, byValue) => { *(int*)(buf + offset) = (int)val; return sizeof(int); };
			delegates[(byte)WellknownTypes.Int64] = (val, buf, offset, byValue) => { *(long*)(buf + offset) = (long)val; return sizeof(long); };
			delegates[(byte)WellknownTypes.Single] = (val, buf, offset, byValue) => { *(float*)(buf + offset) = (float)val; return sizeof(float); };
			delegates[(byte)WellknownTypes.Double] = (val, buf, offset, byValue) => { *(double*)(buf + offset) = (double)val; return sizeof(double); };
			delegates[(byte)WellknownTypes.Decimal] = (val, buf, offset, byValue) => { decimal v = (decimal)val; Serialize((byte*)&v, sizeof(decimal), buf + offset); return sizeof(decimal); };
			// Only Ticks is stored, so the DateTime rebuilt by the reader has Kind Unspecified.
			delegates[(byte)WellknownTypes.DateTime] = (val, buf, offset, byValue) => { *(long*)(buf + offset) = ((DateTime)val).Ticks; return sizeof(long); };
			delegates[(byte)WellknownTypes.TimeSpan] = (val, buf, offset, byValue) => { *(long*)(buf + offset) = ((TimeSpan)val).Ticks; return sizeof(long); };
			delegates[(byte)WellknownTypes.Guid] = (val, buf, offset, byValue) => { Guid v = (Guid)val; Serialize((byte*)&v, sizeof(Guid), buf + offset); return sizeof(Guid); };
			delegates[(byte)WellknownTypes.DateTimeOffset] = (val, buf, offset, byValue) => { DateTimeOffset v = (DateTimeOffset)val; Serialize((byte*)&v, sizeof(DateTimeOffset), buf + offset); return sizeof(DateTimeOffset); };
			delegates[(byte)WellknownTypes.String] = (val, buf, offset, byValue) => SerializeString(val.ToString(), buf, offset, byValue);
			// Unknown shares the string writer, so any value of an unmapped type is stored as its
			// ToString text and read back as a string.
			delegates[(byte)WellknownTypes.Unknown] = delegates[(byte)WellknownTypes.String];
			// Layout is a 4-byte length and then the bytes; for 3 bytes this writes 7 bytes and
			// returns 7.
			delegates[(byte)WellknownTypes.Binary] = (val, buf, offset, byValue) =>
			{
				byte[] bytes = (byte[])val;
				*(int*)(buf + offset) = bytes.Length;
				for (int i = 0; i < bytes.Length; i++)
					buf[offset + 4 + i] = bytes[i];
				return bytes.Length + 4;
			};
		}

		protected virtual unsafe void InitializeDeserializeDelegates(DeserializeDelegate[] delegates)
		{
			// Any non-zero byte reads back as true.
			delegates[(byte)WellknownTypes.Boolean] = (buf, offset, size) => buf[offset] != 0;
			delegates[(byte)WellknownTypes.Byte] = (buf, offset, size) => buf[offset];
			delegates[(byte)WellknownTypes.Int16] = (buf, offset, size) => *(short*)(buf + offset);
			delegates[(byte)WellknownTypes.Int32] = (buf, offset, size) => *(int*)(buf + offset);
			delegates[(byte)WellknownTypes.Int64] = (buf, offset, size) => *(long*)(buf + offset);
			delegates[(byte)WellknownTypes.Single] = (buf, offset, size) => *(float*)(buf + offset);
			delegates[(byte)WellknownTypes.Double] = (buf, offset, size) => *(double*)(buf + offset);
			delegates[(byte)WellknownTypes.Decimal] = (buf, offset, size) => { decimal v; Deserialize((byte*)&v, sizeof(decimal), buf + offset); return v; };
			delegates[(byte)WellknownTypes.DateTime] = (buf, offset, size) => new DateTime(*(long*)(buf + offset));
			delegates[(byte)WellknownTypes.TimeSpan] = (buf, offset, size) => new TimeSpan(*(long*)(buf + offset));
			delegates[(byte)WellknownTypes.Guid] = (buf, offset, size) => { Guid v; Deserialize((byte*)&v, sizeof(Guid), buf + offset); return v; };
			delegates[(byte)WellknownTypes.DateTimeOffset] = (buf, offset, size) => { DateTimeOffset v; Deserialize((byte*)&v, sizeof(DateTimeOffset), buf + offset); return v; };
			delegates[(byte)WellknownTypes.String] = (buf, offset, size) => DeserializeString(buf, offset, size);
			delegates[(byte)WellknownTypes.Unknown] = delegates[(byte)WellknownTypes.String];
			delegates[(byte)WellknownTypes.Binary] = (buf, offset, size) =>
			{
				// The array length comes from the 4-byte prefix written by the Binary writer.
				byte[] bytes = new byte[*(int*)(buf + offset)];
				for (int i = 0; i < bytes.Length; i++)
					bytes[i] = buf[offset + 4 + i];
				return bytes;
			};
		}

		/// <summary>
		/// Copies size bytes from source to destination.
		/// </summary>
		protected static unsafe void Serialize(byte* source, int size, byte* destination)
		{
			for (int i = 0; i < size; i++)
				destination[i] = source[i];
		}

		/// <summary>
		/// Same byte copy as Serialize, with the arguments in destination-first order.
		/// </summary>
		protected static unsafe void Deserialize(byte* destination, int size, byte* source)
		{
			Serialize(source, size, destination);
		}

		/// <summary>
		/// Writes the text's length in characters and its UTF-16 characters.
		/// </summary>
		protected static unsafe int SerializeString(string text, byte* buf, int offset, bool isByValue)
		{
			*(int*)(buf + offset) = text.Length;
			// Characters start right after the 4-byte prefix at 2 bytes each; "abc" takes 4 + 6 =
			// 10 bytes.
			char* chars = (char*)(buf + offset + 4);
			for (int i = 0; i < text.Length; i++)
				chars[i] = text[i];
			return text.Length * 2 + 4;
		}

		protected static unsafe object DeserializeString(byte* buf, int offset, long bufSize)
		{
			// The character count is read from the prefix, not derived from bufSize.
			return new string((char*)(buf + offset + 4), 0, *(int*)(buf + offset));
		}

		public virtual byte TypeToDataType(Type type)
		{
			// The check code > 0 excludes slot 0, so a null type falls through and maps to
			// Unknown.
			int code = Array.IndexOf(WellknownTypeList, type);
			if (code > 0)
				return (byte)code;
			return type == typeof(DateTimeOffset) ? (byte)WellknownTypes.DateTimeOffset : (byte)WellknownTypes.Unknown;
		}

		public virtual Type DataTypeToType(byte dataType)
		{
			// DateTimeOffset and Blob are not list entries and are mapped here; code 0 and codes
			// past the list give string.
			if (dataType == (byte)WellknownTypes.DateTimeOffset)
				return typeof(DateTimeOffset);
			if (dataType == (byte)WellknownTypes.Blob)
				return typeof(byte[]);
			return dataType > 0 && dataType < WellknownTypeList.Length ? WellknownTypeList[dataType] : typeof(string);
		}

		public int GetDataTypeSize(byte dataType)
		{
			EnsureInitialized();
			// There is no range check, so a code at or beyond DataTypesCount throws
			// IndexOutOfRangeException.
			return sizes[dataType];
		}

		public bool IsBlobType(byte dataType)
		{
			EnsureInitialized();
			return blobTypes.Contains(dataType);
		}

		/// <summary>
		/// Keeps the value in the cache and writes where (8 bytes) and its length (4 bytes) into
		/// buffer at the field's offset; text is kept as UTF-16.
		/// </summary>
		protected virtual void SerializeBlob(IRecordsCache cache, object value, byte[] buffer, byte dt, int fieldIndex)
		{
			// Non-array values are stored as their ToString text in UTF-16 (Encoding.Unicode).
			byte[] data = value as byte[] ?? Encoding.Unicode.GetBytes(value.ToString());
			// The cache position from WriteBlob goes in 8 bytes at fieldIndex and the length in 4
			// bytes at fieldIndex + 8, both in machine byte order.
			BitConverter.GetBytes(cache.WriteBlob(data)).CopyTo(buffer, fieldIndex);
			BitConverter.GetBytes(data.Length).CopyTo(buffer, fieldIndex + 8);
		}

		protected virtual object DeserializeBlob(IRecordsCache cache, byte[] buffer, byte dt, int bufSize)
		{
			// The position and length are read from offsets 0 and 8; Blob and Binary codes return
			// the raw bytes and other blob codes, such as Xml, return decoded text.
			byte[] data = cache.ReadBlob(BitConverter.ToInt64(buffer, 0), BitConverter.ToInt32(buffer, 8));
			return dt == (byte)WellknownTypes.Blob || dt == (byte)WellknownTypes.Binary ? (object)data : Encoding.Unicode.GetString(data);
		}

		public unsafe byte[] Serialize(IRecordsCache cache, object value, byte dataType)
		{
			EnsureInitialized();
			if (blobTypes.Contains(dataType))
			{
				// Only 12 of the 16 bytes are written; the last 4 stay zero.
				byte[] reference = new byte[16];
				SerializeBlob(cache, value, reference, dataType, 0);
				return reference;
			}
			int size = sizes[dataType];
			// For variable-length codes the capacity is 4 plus the larger of the array length and
			// twice the text length. For "hello" this is 4 + 10 = 14; for a 3-byte array, ToString
			// gives "System.Byte[]" (13 chars), so 4 + 26 = 30.
			byte[] buffer = new byte[size >= 0 ? size : 4 + Math.Max(value is byte[] ? ((byte[])value).Length : 0, 2 * value.ToString().Length)];
			int written;
			fixed (byte* buf = buffer)
				written = serializers[dataType](value, buf, 0, true);
			// The buffer is trimmed to what the writer reported, so the 3-byte array above ends as
			// 7 bytes.
			if (written < buffer.Length)
				Array.Resize(ref buffer, written);
			return buffer;
		}

		public unsafe object Deserialize(IRecordsCache cache, byte[] data, byte dataType)
		{
			EnsureInitialized();
			if (blobTypes.Contains(dataType))
				return DeserializeBlob(cache, data, dataType, data.Length);
			// The array is pinned for the reader, which always starts at offset 0.
			fixed (byte* buf = data)
				return deserializers[dataType](buf, 0, data.Length);
		}
	}
}
