/*
 * Parses a PostgreSQL type text into a name plus a length or a precision and scale, and classifies
 * the name against fixed lists of numeric, string and binary types; ToString can quote names
 * outside those lists.
 */
using System;
using System.Globalization;
using System.Linq;

namespace Devart.SytaTor.DbObjects.PostgreSql
{
	/// <summary>
	/// A PostgreSQL column type; made from its text ("numeric(10,2)", "varchar(20)") by an
	/// explicit cast, which reads the size in brackets.
	/// </summary>
	public class PgSqlColumnType : DbColumnType
	{
		static readonly string[] numeric = { "smallint", "integer", "bigint", "numeric", "decimal", "real", "double precision", "money", "serial", "bigserial", "smallserial", "int2", "int4", "int8", "float4", "float8" };
		static readonly string[] strings = { "character", "character varying", "text", "char", "varchar", "bpchar", "name", "citext" };
		static readonly string[] binary = { "bytea", "bit", "bit varying", "varbit" };

		readonly ISchemaObjectNameConverter nameConverter;

		public PgSqlColumnType()
		{
		}

		/// <summary>
		/// A type whose name, when not a built-in type's, is quoted by the converter where needed.
		/// </summary>
		public PgSqlColumnType(ISchemaObjectNameConverter nameConverter)
		{
			this.nameConverter = nameConverter;
		}

		public override bool IsNumeric
		{
			// Exact, case-sensitive match of Name, so "NUMERIC" is not numeric.
			get { return numeric.Contains(Name); }
		}

		public override bool IsString
		{
			get { return strings.Contains(Name); }
		}

		public override bool IsBinary
		{
			get { return binary.Contains(Name); }
		}

		public override string ToString()
		{
			// Only types built with a converter quote their names; the cast below never sets one.
			if (nameConverter != null && !IsNumeric && !IsString && !IsBinary && !string.IsNullOrEmpty(Name))
				return nameConverter.Validate(Name, true);
			return base.ToString();
		}

		public static explicit operator PgSqlColumnType(string typeName)
		{
			PgSqlColumnType type = new PgSqlColumnType();
			if (typeName == null)
				return type;
			string text = typeName.Trim();
			int open = text.IndexOf('(');
			// When there is no '(' the search starts at 0, and either bracket missing keeps the
			// whole trimmed text as the name.
			int close = text.IndexOf(')', open + 1);
			if (open < 0 || close < 0)
			{
				type.Name = text;
				return type;
			}
			// Text around the brackets is joined, so "timestamp(3) with time zone" becomes
			// "timestamp with time zone" with length 3.
			type.Name = (text.Substring(0, open).Trim() + " " + text.Substring(close + 1).Trim()).Trim();
			// Each comma-separated size must be an integer, else int.Parse throws; "numeric(10,2)"
			// gives precision 10 and scale 2, while "varchar(20)" gives length 20.
			int[] sizes = text.Substring(open + 1, close - open - 1).Split(',')
				.Select(s => int.Parse(s.Trim(), CultureInfo.InvariantCulture)).ToArray();
			if (type.IsNumeric)
			{
				type.Precision = sizes[0];
				type.Scale = sizes.Length > 1 ? sizes[1] : 0;
			}
			else
				type.Length = sizes[0];
			return type;
		}
	}
}
