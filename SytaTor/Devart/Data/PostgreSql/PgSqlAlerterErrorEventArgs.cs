using System;

namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// An error while listening; setting Terminated stops the alerter.
	/// </summary>
	public class PgSqlAlerterErrorEventArgs : EventArgs
	{
		private readonly Exception exception;

		internal PgSqlAlerterErrorEventArgs(Exception exception)
		{
			this.exception = exception;
		}

		public Exception Exception { get { return exception; } }

		public bool Terminated { get; set; }
	}
}
