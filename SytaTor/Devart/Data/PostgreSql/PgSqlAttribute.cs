namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// One attribute of a composite type.
	/// </summary>
	public sealed class PgSqlAttribute
	{
		private readonly string name;
		private readonly int oid;
		private readonly PgSqlRowType rowType;
		private readonly bool allowDateTimeOffset;

		internal PgSqlAttribute(string name, int oid, PgSqlRowType rowType, bool allowDateTimeOffset)
		{
			this.name = name;
			this.oid = oid;
			this.rowType = rowType;
			this.allowDateTimeOffset = allowDateTimeOffset;
		}

		public string Name { get { return name; } }

		internal int Oid { get { return oid; } }

		public PgSqlType SqlType { get { return rowType != null ? PgSqlType.Row : TypeMapper.GetDataType(oid, true); } }

		/// <summary>
		/// The composite type of the attribute, or null for a plain one.
		/// </summary>
		public PgSqlRowType RowType { get { return rowType; } }

		public bool AllowDateTimeOffset { get { return allowDateTimeOffset; } }
	}
}
