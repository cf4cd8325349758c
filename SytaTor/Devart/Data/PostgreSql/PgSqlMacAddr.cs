/*
 * Stores a MAC address as six bytes packed into one long and converts between bytes, text and that
 * long; a default value has notNull false and reads as null.
 */
using System;
using System.Globalization;

namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// A PostgreSQL macaddr value (six bytes). The default value is Null.
	/// </summary>
	[Serializable]
	public struct PgSqlMacAddr
	{
		private long value;
		private bool notNull;

		public static readonly PgSqlMacAddr Null = new PgSqlMacAddr();

		public PgSqlMacAddr(byte[] bytes)
		{
			if (bytes == null || bytes.Length != 6)
				throw new ArgumentException("A MAC address has six bytes.");
			value = 0;
			// Packs big-endian into the low 48 bits: 08:00:2b:01:02:03 becomes 0x08002B010203.
			for (int i = 0; i < 6; i++)
				value = (value << 8) | bytes[i];
			notNull = true;
		}

		public bool IsNull { get { return !notNull; } }

		public byte[] GetBytes()
		{
			byte[] bytes = new byte[6];
			for (int i = 0; i < 6; i++)
				bytes[i] = (byte)(value >> (8 * (5 - i)));
			return bytes;
		}

		/// <summary>
		/// Reads "08:00:2b:01:02:03", "08-00-2b-01-02-03", "0800.2b01.0203" or "08002b010203".
		/// </summary>
		public static PgSqlMacAddr Parse(string text)
		{
			// Separators are removed wherever they stand, so mixed forms also parse when 12 hex
			// digits remain; any other character fails in byte.Parse.
			string hex = text.Trim().Replace(":", "").Replace("-", "").Replace(".", "");
			if (hex.Length != 12)
				throw new FormatException("Invalid MAC address: " + text);
			byte[] bytes = new byte[6];
			for (int i = 0; i < 6; i++)
				bytes[i] = byte.Parse(hex.Substring(i * 2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
			return new PgSqlMacAddr(bytes);
		}

		public override string ToString()
		{
			if (!notNull)
				return string.Empty;
			// BitConverter gives 08-00-2B-01-02-03, which becomes 08:00:2b:01:02:03.
			return BitConverter.ToString(GetBytes()).Replace('-', ':').ToLowerInvariant();
		}
	}
}
