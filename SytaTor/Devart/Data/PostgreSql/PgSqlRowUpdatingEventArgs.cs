using System.Data;
using System.Data.Common;

namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// A row is about to be saved by a data adapter.
	/// </summary>
	public sealed class PgSqlRowUpdatingEventArgs : RowUpdatingEventArgs
	{
		public PgSqlRowUpdatingEventArgs(DataRow row, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
			: base(row, command, statementType, tableMapping)
		{
		}

		public new PgSqlCommand Command
		{
			get { return (PgSqlCommand)base.Command; }
			set { base.Command = value; }
		}
	}
}
