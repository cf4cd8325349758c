/*
 * Describes a composite type by reading the server catalog through the connection's inner context.
 * Create looks up the type's schema-qualified name, then its attributes in column order. It
 * recurses into any attribute whose type is itself composite, so a whole nested type tree is
 * loaded with one pair of queries per composite. IsComposite makes the same typtype test for a
 * single oid.
 */
using System.Collections.Generic;
using System.Globalization;

namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// A composite type, described from the catalog.
	/// </summary>
	public sealed class PgSqlRowType
	{
		private readonly string name;
		private readonly int oid;
		private readonly PgSqlAttributeCollection attributes = new PgSqlAttributeCollection();

		private PgSqlRowType(string name, int oid)
		{
			this.name = name;
			this.oid = oid;
		}

		public string Name { get { return name; } }

		public PgSqlAttributeCollection Attributes { get { return attributes; } }

		internal static bool IsComposite(int oid, PgSqlConnection connection)
		{
			List<string[]> rows = connection.GetInnerConnection().QueryRows("SELECT typtype FROM pg_type WHERE oid = $1::oid", oid.ToString(CultureInfo.InvariantCulture));
			// Only typtype "c" counts. An unknown oid returns no row and gives false.
			return rows.Count == 1 && rows[0][0] == "c";
		}

		/// <summary>
		/// Reads the type's attributes (nested composites included) from the catalog.
		/// </summary>
		public static PgSqlRowType Create(int oid, PgSqlConnection connection)
		{
			ConnectionContext context = connection.GetInnerConnection();
			List<string[]> type = context.QueryRows("SELECT n.nspname || '.' || t.typname FROM pg_type t JOIN pg_namespace n ON n.oid = t.typnamespace WHERE t.oid = $1::oid",
				oid.ToString(CultureInfo.InvariantCulture));
			// An oid the catalog does not know leaves the name empty. The attribute query then
			// finds no rows, so the type has no attributes.
			PgSqlRowType rowType = new PgSqlRowType(type.Count == 1 ? type[0][0] : string.Empty, oid);
			// attnum > 0 leaves out system columns and attisdropped leaves out dropped ones. This
			// keeps attribute positions in line with the slots of a PgSqlRow and the field order
			// of its text form.
			List<string[]> rows = context.QueryRows("SELECT a.attname, a.atttypid, t.typtype FROM pg_type c JOIN pg_attribute a ON a.attrelid = c.typrelid " +
				"JOIN pg_type t ON t.oid = a.atttypid WHERE c.oid = $1::oid AND a.attnum > 0 AND NOT a.attisdropped ORDER BY a.attnum",
				oid.ToString(CultureInfo.InvariantCulture));
			bool allowDateTimeOffset = context.GetControlParams().IsCommandBuilderMode();
			foreach (string[] row in rows)
			{
				int attributeOid = int.Parse(row[1], CultureInfo.InvariantCulture);
				PgSqlRowType nested = row[2] == "c" ? Create(attributeOid, connection) : null;
				rowType.attributes.Add(new PgSqlAttribute(row[0], attributeOid, nested, allowDateTimeOffset));
			}
			return rowType;
		}

		public override string ToString()
		{
			return name;
		}
	}
}
