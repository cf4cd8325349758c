using System.Collections.Generic;

namespace Devart.SytaTor.Compare.PostgreSql
{
	/// <summary>
	/// PostgreSQL's type families whose values compare: integers, exact and floating numbers,
	/// character strings, bit strings, timestamps, and timestamps with a time zone.
	/// </summary>
	public class PgSqlTypesCompatibility : TypesCompatibility
	{
		static readonly Dictionary<string, string> families = new Dictionary<string, string>
		{
			{ "smallint", "integer" }, { "integer", "integer" }, { "bigint", "integer" }, { "int2", "integer" }, { "int4", "integer" }, { "int8", "integer" },
			{ "numeric", "numeric" }, { "decimal", "numeric" }, { "real", "float" }, { "double precision", "float" }, { "float4", "float" }, { "float8", "float" },
			{ "text", "string" }, { "varchar", "string" }, { "character varying", "string" }, { "character", "string" }, { "char", "string" }, { "bpchar", "string" }, { "name", "string" },
			{ "bit", "bit" }, { "bit varying", "bit" }, { "varbit", "bit" },
			{ "timestamp", "timestamp" }, { "timestamp without time zone", "timestamp" },
			{ "timestamptz", "timestamptz" }, { "timestamp with time zone", "timestamptz" },
		};

		protected override string GetTypeFamily(string typeName)
		{
			string family;
			return families.TryGetValue(typeName, out family) ? family : null;
		}
	}
}
