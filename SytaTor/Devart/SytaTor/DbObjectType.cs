using System.Collections.Generic;
using Devart.Shell.Common;

namespace Devart.SytaTor
{
	/// <summary>
	/// The kinds of database objects, one flag each. A type is a set of flags, so it can be tested
	/// with Contains or combined with &amp; and |; ToString gives the kind's name ("Table",
	/// "UniqueKey"), as object names and the object transformer use it.
	/// </summary>
	public sealed class DbObjectType : BitSet
	{
		static readonly Dictionary<long, string> names = new Dictionary<long, string>();

		public static readonly DbObjectType Database = new DbObjectType(1L << 0, "Database");
		public static readonly DbObjectType Schema = new DbObjectType(1L << 1, "Schema");
		public static readonly DbObjectType Table = new DbObjectType(1L << 2, "Table");
		public static readonly DbObjectType View = new DbObjectType(1L << 3, "View");
		public static readonly DbObjectType Column = new DbObjectType(1L << 4, "Column");
		public static readonly DbObjectType Index = new DbObjectType(1L << 5, "Index");
		public static readonly DbObjectType UniqueKey = new DbObjectType(1L << 6, "UniqueKey");
		public static readonly DbObjectType ForeignKey = new DbObjectType(1L << 7, "ForeignKey");
		public static readonly DbObjectType CheckConstraint = new DbObjectType(1L << 8, "CheckConstraint");
		public static readonly DbObjectType ExclusionConstraint = new DbObjectType(1L << 9, "ExclusionConstraint");
		public static readonly DbObjectType Trigger = new DbObjectType(1L << 10, "Trigger");
		public static readonly DbObjectType Rule = new DbObjectType(1L << 11, "Rule");
		public static readonly DbObjectType Function = new DbObjectType(1L << 12, "Function");
		public static readonly DbObjectType DataType = new DbObjectType(1L << 13, "DataType");
		public static readonly DbObjectType UserDataType = new DbObjectType(1L << 14, "UserDataType");
		public static readonly DbObjectType User = new DbObjectType(1L << 15, "User");
		public static readonly DbObjectType CustomQuery = new DbObjectType(1L << 16, "CustomQuery");

		DbObjectType(long bits, string name) : base(bits)
		{
			names[bits] = name;
		}

		DbObjectType(long bits) : base(bits)
		{
		}

		public static DbObjectType operator &(DbObjectType a, DbObjectType b)
		{
			return new DbObjectType((long)a & (long)b);
		}

		public static DbObjectType operator |(DbObjectType a, DbObjectType b)
		{
			return new DbObjectType((long)a | (long)b);
		}

		/// <summary>
		/// The names of the kinds in the type, joined by commas; single gives the first kind only.
		/// </summary>
		public static string ToString(DbObjectType type, bool single)
		{
			List<string> result = new List<string>();
			for (int i = 0; i < 63 && !ReferenceEquals(type, null); i++)
			{
				string name;
				if ((type.Bits & (1L << i)) != 0 && names.TryGetValue(1L << i, out name))
				{
					if (single)
						return name;
					result.Add(name);
				}
			}
			return string.Join(", ", result);
		}

		public override string ToString()
		{
			return ToString(this, false);
		}
	}
}
