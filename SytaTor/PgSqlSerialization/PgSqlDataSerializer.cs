/*
 * Extends the base data serializer with seven PostgreSQL type codes, 20 to 26, so record values of
 * these types can be written to byte buffers and read back. Each code is used at the same index in
 * every table. TypeToDataType and DataTypeToType map between CLR types and codes, and each code
 * has its own size entry and its own serialize and deserialize delegates. Timestamp, interval and
 * time values are copied as raw struct bytes. Bit arrays, arrays, inet and MAC-address values
 * travel as text, and codes 22 to 25 are also registered as blob types. On the blob path they are
 * converted to strings before writing, and only inet and MAC values are parsed back afterwards.
 */
using System;
using System.Collections;

using System.Runtime.InteropServices;

using Devart.SytaTor.Data ;
using Devart.SytaTor.Utils;

using Devart.Data.PostgreSql;

using Devart.SytaTor.Compare.Cache;
using Devart.SytaTor.Compare;

namespace PgSqlSerialization
{
	sealed class PgSqlDataSerializer: Devart.SytaTor.Compare.DataSerializer
	{
		private static PgSqlDataSerializer instance;

		/// <summary>
		/// Created on the first call; every later call returns that same object.
		/// </summary>
		public static PgSqlDataSerializer GetInstance()
		{
			if (instance == null)
			{
				instance = new PgSqlDataSerializer();
			}
			return instance;
		}

		#region Overridens
		/// <summary>
		/// The highest code used here is 26, one below this count.
		/// </summary>
		protected override int DataTypesCount 
		{
			get { return 27; }
		}

		/// <summary>
		/// Adds codes 22 to 25 (bit array, array, inet, MAC address) to the base blob types.
		/// </summary>
		protected override void InitializeBlobTypesIndexes()
		{
			base.InitializeBlobTypesIndexes();

			BlobTypes.Add(22);
			BlobTypes.Add(23);
			BlobTypes.Add(24);
			BlobTypes.Add(25);
		}
		/// <summary>
		/// Overwrites the base sizes for the PostgreSQL codes after the base defaults are filled;
		/// blob codes 22, 24 and 25 are set to -1.
		/// </summary>
		protected override void InitializeDataTypesSizes(int[] values)
		{
			base.InitializeDataTypesSizes(values);

			values[26] = 24;
			values[20] = 24;
			values[21] = 48;
			values[22] = -1;
			values[23] = 16;
			values[24] = -1;
			values[25] = -1;
		}

		#region Serialization delegates
		unsafe sealed protected override void InitializeSerializeDelegates(SerializeDelegate[] delegates)
		{
			base.InitializeSerializeDelegates(delegates);

			// Copies the struct's bytes into the buffer at the offset and reports Marshal.SizeOf
			// of the value as the byte count written.
			delegates[20] = delegate(object val, byte* buf, int offset, bool isByValue)
			{
				PgSqlTimeStamp item = (PgSqlTimeStamp)val;
				Serialize((byte*)&item, sizeof(PgSqlTimeStamp), buf + offset);

				return Marshal.SizeOf(val);
			};
			delegates[21] = delegate(object val, byte* buf, int offset, bool isByValue)
			{
				PgSqlInterval item = (PgSqlInterval)val;
				Serialize((byte*)&item, sizeof(PgSqlInterval), buf + offset);

				return Marshal.SizeOf(val);
			};
			// Written by value, the layout is a 4-byte count followed by one byte per bit;
			// otherwise the bits go through their string form. For example, bits 1,0,1 are written
			// as count 3 and then bytes 1, 0, 1, returning 7.
			delegates[22] = delegate(object val, byte* buf, int offset, bool isByValue)
			{
				BitArray arr = (BitArray)val;
				if (!isByValue)
				{
					return SerializeString(ToStringConverter.ConvertBitArrayToString(arr), buf, offset, isByValue);
				}

				*((int*)(buf + offset)) = arr.Count;
				offset += 4;

				foreach (bool b in arr)
				{
					buf[offset++] = b ? (byte)1 : (byte)0;
				}

				return arr.Count + 4;
			};

			// Arrays are stored as their ToString text, and the matching deserializer returns that
			// text rather than a PgSqlArray.
			delegates[23] = delegate(object val, byte* buf, int offset, bool isByValue)
			{
				return SerializeString(val.ToString(), buf, offset, isByValue);
			};

			delegates[24] = delegate(object val, byte* buf, int offset, bool isByValue) //PgSqlInet
			{
				return SerializeString(val.ToString(), buf, offset, isByValue);
			};

			delegates[25] = delegate(object val, byte* buf, int offset, bool isByValue) //PgSqlMacAddr
			{
				return SerializeString(val.ToString(), buf, offset, isByValue);
			};

			delegates[26] = delegate(object val, byte* buf, int offset, bool isByValue)
			{
				PgSqlTime item = (PgSqlTime)val;
				Serialize((byte*)&item, sizeof(PgSqlTime), buf + offset);
				return Marshal.SizeOf(val);
			};
		}
		#endregion

		#region Deserialization routines

		unsafe protected override void InitializeDeserializeDelegates(DeserializeDelegate[] delegates)
		{
			base.InitializeDeserializeDelegates(delegates);

			// Mirrors the serialize delegate at the same index by copying the struct bytes back
			// out of the buffer.
			delegates[20] = delegate(byte* buf, int offset, long bufSize)
			{
				PgSqlTimeStamp item;
				Deserialize((byte*)&item, sizeof(PgSqlTimeStamp), buf + offset);

				return item;
			};
			delegates[21] = delegate(byte* buf, int offset, long bufSize)
			{
				PgSqlInterval item;
				Deserialize((byte*)&item, sizeof(PgSqlInterval), buf + offset);

				return item;
			};
			// Reads the 4-byte count and then one byte per bit, treating any nonzero byte as true.
			// The result is the bits' string form, not a BitArray.
			delegates[22] = delegate(byte* buf, int offset, long bufSize)
			{
				int cnt = *((int*)(buf + offset));

				offset += 4;

				bool[] arr = new bool[cnt];
				for (int i = 0; i < cnt; i++)
					arr[i] = buf[offset++] == 0 ? false : true;

				return ToStringConverter.ConvertBitArrayToString(new BitArray(arr));
			};

			delegates[23] = delegate(byte* buf, int offset, long bufSize)
			{
				return DeserializeString(buf, offset, bufSize);
			};

			// Inet and MAC-address text is parsed back into typed values, unlike arrays.
			delegates[24] = delegate(byte* buf, int offset, long bufSize) //PgSqlInet
			{
				return PgSqlInet.Parse(DeserializeString(buf, offset, bufSize).ToString());
			};

			delegates[25] = delegate(byte* buf, int offset, long bufSize) //PgSqlMacAddr
			{
				return PgSqlMacAddr.Parse(DeserializeString(buf, offset, bufSize).ToString());
			};

			delegates[26] = delegate(byte* buf, int offset, long bufSize)
			{
				PgSqlTime item;
				Deserialize((byte*)&item, sizeof(PgSqlTime), buf + offset);

				return item;
			};
		}
		#endregion

		/// <summary>
		/// Types are compared exactly, so derived types fall through to the base mapping; these
		/// codes mirror DataTypeToType.
		/// </summary>
		public override byte TypeToDataType(Type type)
		{
			if (typeof(PgSqlTime) == type) return 26;
			else if (typeof(PgSqlTimeStamp) == type) return 20;
            else if (typeof(PgSqlInterval) == type) return 21;
            else if (typeof(BitArray) == type) return 22;
            else if (typeof(PgSqlArray) == type) return 23;
            else if (typeof(PgSqlInet) == type) return 24;
            else if (typeof(PgSqlMacAddr) == type) return 25;

			return base.TypeToDataType(type);
		}

        public override Type DataTypeToType(byte dataType)
		{
            switch (dataType)
            {
                case 26: return typeof(PgSqlTime);
                case 20: return typeof(PgSqlTimeStamp);
                case 21: return typeof(PgSqlInterval);
                case 22: return typeof(BitArray);
                case 23: return typeof(PgSqlArray);
                case 24: return typeof(PgSqlInet);
                case 25: return typeof(PgSqlMacAddr);
            }

			return base.DataTypeToType(dataType);
		}
		#endregion

		/// <summary>
		/// Before the base blob handling, bit arrays are converted to their string form and array,
		/// inet and MAC values to ToString text; other codes pass through unchanged.
		/// </summary>
		protected override void SerializeBlob(IRecordsCache cache, object value, byte[] buffer, byte dt, int fieldIndex)
		{
			switch (dt)
			{
				case 22: value = ToStringConverter.ConvertBitArrayToString((BitArray)value); break;
				case 23: value = value.ToString(); break;
				case 24: value = value.ToString(); break;
				case 25: value = value.ToString(); break;
			}

			base.SerializeBlob(cache, value, buffer, dt, fieldIndex);
		}

		/// <summary>
		/// After the base read, only inet and MAC-address codes are parsed back into typed values;
		/// bit arrays and arrays stay as returned.
		/// </summary>
		protected override object DeserializeBlob(IRecordsCache cache, byte[] buffer, byte dt, int bufSize)
		{
			object o = base.DeserializeBlob(cache, buffer, dt, bufSize);

			switch (dt)
			{
				case 24: return PgSqlInet.Parse(o.ToString());
                case 25: return PgSqlMacAddr.Parse(o.ToString());
                default: return o;
			}
		}
	}
}
