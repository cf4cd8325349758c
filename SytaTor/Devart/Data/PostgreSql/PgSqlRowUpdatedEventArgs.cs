using System.Data;
using System.Data.Common;

namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// A row was saved by a data adapter.
	/// </summary>
	public sealed class PgSqlRowUpdatedEventArgs : RowUpdatedEventArgs
	{
		public PgSqlRowUpdatedEventArgs(DataRow row, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
			: base(row, command, statementType, tableMapping)
		{
		}

		public new PgSqlCommand Command
		{
			get { return (PgSqlCommand)base.Command; }
		}
	}
}
