/*
 * Passes the exception from a row-load failure to event handlers and carries back the Ignore flag
 * a handler may set.
 */
using System;

namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// An error while loading rows.
	/// </summary>
	public class PgSqlLoaderErrorEventArgs : EventArgs
	{
		private readonly Exception exception;

		internal PgSqlLoaderErrorEventArgs(Exception exception)
		{
			this.exception = exception;
		}

		public Exception Exception { get { return exception; } }

		public bool Ignore { get; set; }
	}
}
