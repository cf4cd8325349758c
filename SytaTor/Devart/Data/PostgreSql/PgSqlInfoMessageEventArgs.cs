using System;

namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// Notices and warnings the server sent.
	/// </summary>
	public class PgSqlInfoMessageEventArgs : EventArgs
	{
		private readonly PgSqlErrorCollection errors;

		internal PgSqlInfoMessageEventArgs(PgSqlErrorCollection errors)
		{
			this.errors = errors;
		}

		public PgSqlErrorCollection Errors { get { return errors; } }
	}
}
