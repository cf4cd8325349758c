using System;

namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// An error the server reported.
	/// </summary>
	public class PgSqlErrorEventArgs : EventArgs
	{
		private readonly PgSqlError error;

		internal PgSqlErrorEventArgs(PgSqlError error)
		{
			this.error = error;
		}

		public PgSqlError Error { get { return error; } }
	}
}
