using System.Data;
using System.Data.Common;

namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// The command builder of a PgSqlDataTable; it can take the schema from the reader that
	/// filled the table instead of running the SELECT again.
	/// </summary>
	internal sealed class PgSqlUpdateCommandBuilder : PgSqlCommandBuilder
	{
		private DataTable updateSchema;

		public PgSqlUpdateCommandBuilder(PgSqlDataAdapter adapter)
			: base(adapter)
		{
		}

		public void SetUpdateCommandsSchema(IDataReader reader)
		{
			updateSchema = reader.GetSchemaTable();
			RefreshSchema();
		}

		public void ClearUpdateCommandsSchema()
		{
			updateSchema = null;
			RefreshSchema();
		}

		protected override DataTable GetSchemaTable(DbCommand sourceCommand)
		{
			return updateSchema ?? base.GetSchemaTable(sourceCommand);
		}
	}
}
