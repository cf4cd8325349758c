using System;
using System.Collections.Generic;

namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// Maps type oids to PgSqlType and names, and array types to their element types.
	/// </summary>
	internal static class TypeMapper
	{
		internal const int IntervalCompatibleOid = 10000;
		internal const int OidVectorCompatibleOid = 10001;

		private static readonly Dictionary<int, int> arrayElements = new Dictionary<int, int>
		{
			{ 1000, 16 }, { 1001, 17 }, { 1002, 18 }, { 1003, 19 }, { 1005, 21 }, { 1006, 22 }, { 1007, 23 }, { 1009, 25 },
			{ 1014, 1042 }, { 1015, 1043 }, { 1016, 20 }, { 1017, 600 }, { 1018, 601 }, { 1019, 602 }, { 1020, 603 },
			{ 1021, 700 }, { 1022, 701 }, { 1027, 604 }, { 1028, 26 }, { 1040, 829 }, { 1041, 869 }, { 651, 650 },
			{ 1115, 1114 }, { 1182, 1082 }, { 1183, 1083 }, { 1185, 1184 }, { 1187, 1186 }, { 1231, 1700 },
			{ 1270, 1266 }, { 1561, 1560 }, { 1563, 1562 }, { 2951, 2950 }, { 199, 114 }, { 143, 142 }, { 791, 790 },
			{ 719, 718 }, { 629, 628 }, { 3807, 3802 }, { 3905, 3904 }, { 3927, 3926 }, { 3907, 3906 }, { 3909, 3908 },
			{ 3911, 3910 }, { 3913, 3912 }, { 2201, 1790 }
		};

		private static readonly Dictionary<int, string> names = new Dictionary<int, string>
		{
			{ 18, "CHAR" }, { 19, "NAME" }, { 22, "INT2VECTOR" }, { 26, "OID" }, { 30, "OIDVECTOR" }, { 705, "UNKNOWN" },
			{ 1790, "REFCURSOR" }, { 2249, "RECORD" }, { 3802, "JSONB" }, { 2278, "VOID" }, { 24, "REGPROC" }, { 2205, "REGCLASS" },
			{ 2206, "REGTYPE" }, { 28, "XID" }, { 27, "TID" }, { 29, "CID" }
		};

		public static bool IsArray(int oid)
		{
			return arrayElements.ContainsKey(oid);
		}

		/// <summary>
		/// The element oid of an array type, or 0.
		/// </summary>
		public static int ElementOid(int arrayOid)
		{
			int element;
			return arrayElements.TryGetValue(arrayOid, out element) ? element : 0;
		}

		public static PgSqlType GetDataType(int oid, bool forServer)
		{
			switch (oid)
			{
				case 18:
					return PgSqlType.Char;
				case 19:
				case 705:
				case 1790:
					return PgSqlType.VarChar;
				case 26:
				case 28:
				case 29:
					return PgSqlType.BigInt;
				case 3802:
					return PgSqlType.Json;
				case 2249:
					return PgSqlType.Row;
				case IntervalCompatibleOid:
					return PgSqlType.Interval;
				case OidVectorCompatibleOid:
				case 22:
				case 30:
					return PgSqlType.Array;
			}
			if (IsArray(oid))
				return PgSqlType.Array;
			if (oid > 3 && Enum.IsDefined(typeof(PgSqlType), oid))
				return (PgSqlType)oid;
			return PgSqlType.Text;
		}

		public static PgSqlType a(int oid, bool forServer)
		{
			return GetDataType(oid, forServer);
		}

		public static PgSqlType GetDbTypeById(int oid, bool forServer)
		{
			return GetDataType(oid, forServer);
		}

		/// <summary>
		/// The type a reader decodes the column as; composite types are known only by the catalog,
		/// so a connection is asked about oids outside the built-in range.
		/// </summary>
		public static PgSqlType FindByValue(int oid, PgSqlConnection connection)
		{
			PgSqlType type = GetDataType(oid, true);
			if (type == PgSqlType.Text && oid >= 16384 && connection != null && PgSqlRowType.IsComposite(oid, connection))
				return PgSqlType.Row;
			return type;
		}

		public static string GetName(int oid)
		{
			string name;
			if (names.TryGetValue(oid, out name))
				return name;
			if (IsArray(oid))
				return GetName(ElementOid(oid)) + "[]";
			if (Enum.IsDefined(typeof(PgSqlType), oid))
				return ((PgSqlType)oid).ToString().ToUpperInvariant();
			return "USER-DEFINED";
		}

		/// <summary>
		/// Every type is read in text form, except bytea, which comes raw.
		/// </summary>
		public static bool RequiresTextFormat(int dataType)
		{
			return dataType != (int)PgSqlType.ByteA;
		}
	}
}
