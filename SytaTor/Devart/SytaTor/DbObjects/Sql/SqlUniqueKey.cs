/*
 * Represents a SQL Server unique or primary key constraint, filled from a catalog row holding its
 * name, object id, schema and whether the server generated the name. Cloning goes through CopyTo
 * so the system-named flag travels with the copy. The only schema query it builds runs
 * sp_helpconstraint.
 */
using System;
using System.Data;
using System.Collections;
using Devart.Shell;
using Devart.SytaTor;
using Devart.SytaTor.MsSql;

namespace Devart.SytaTor.DbObjects.Sql
{
	public class SqlUniqueKey : DbUniqueKey, IDbSystemNamedObject
	{
		public SqlUniqueKey(string name, bool isPrimary, SqlTable table) 
			: base(name, isPrimary, table)
		{
		}

		public SqlUniqueKey(IDataReader reader, bool isPrimary, SqlTable table) 
			: this(string.Empty, isPrimary, table)
		{
			InitializeFromReader(reader);
		}

		public override object Clone()
		{
			// The constructor sets only name, primary flag and table; CopyTo supplies the
			// remaining state, including the system-named flag.
			SqlUniqueKey key = new SqlUniqueKey(Name, IsPrimary, (SqlTable)OwnerObject);
			CopyTo(key);
			return key;
		}

		public override void CopyTo(DbObject o)
		{
			base.CopyTo(o);
			SqlUniqueKey key = (SqlUniqueKey)o;
			key.isSystemNamed = isSystemNamed;
		}

		public override void InitializeFromReader(System.Data.IDataReader reader, bool isReaderComplex)
		{
			// The current row must contain name, object_id, schema_name and is_system_named
			// columns; isReaderComplex is ignored.
			this.Name = reader.GetString(reader.GetOrdinal("name"));
			ObjectId = reader.GetInt32(reader.GetOrdinal("object_id"));
			SchemaName = reader.GetString(reader.GetOrdinal("schema_name"));
			isSystemNamed = reader.GetBoolean(reader.GetOrdinal("is_system_named"));
		}

		private bool isSystemNamed;

		public override string[] GetSchemaInfoGroups()
		{
			return SqlForeignKey.GetKeyGroups(this.ServerInformation);
		}

		protected override void CreateSchemaObjects(string groupName,
			IDataReader reader, IList list, IAsyncOperation asyncOperation,
			bool isReaderComplex, bool refreshObjectCollection, bool cacheObjects)
		{
		}

		protected override string GetObjectsQuery(string groupName, 
			SchemaType schemaType, object[] criteria, string schemaCriteria)
		{
			// Only the ConstraintDetails group gets a query; any other group name yields an empty
			// string.
			if (groupName == "ConstraintDetails")
            {
				// Inner quotes are doubled so the EXEC literal stays intact; USE switches to the
				// validated OwnerObject.Owner name before the procedure runs.
				return FormatDdl("EXEC ('USE {0}; EXEC sp_helpconstraint @objname = N''{1}'', @nomsg = ''nomsg''')",
					SqlNameConverter.Instance.Validate(OwnerObject.Owner, ValidateOptions.IsValueOnly), SqlNameConverter.Instance.Build(SchemaName, Owner));
            }
			else
				return string.Empty;
		}

		protected override string GetColumnsSql(SchemaType schemaType, 
			object[] criteria, string schemaCriteria)
		{
			return null;
		}

		protected override void InternalCreateColumns(IDataReader reader, IList list, IAsyncOperation asyncOperation)
		{
		}

		public bool IsSystemNamed
		{
			get
			{
				return isSystemNamed;
			}
		}
	}
}
