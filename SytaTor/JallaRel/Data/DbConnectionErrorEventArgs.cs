using System;

namespace JallaRel.Data
{
	/// <summary>
	/// An error a connection reported.
	/// </summary>
	public class DbConnectionErrorEventArgs : EventArgs
	{
		public DbConnectionErrorEventArgs(Exception exception)
		{
			Exception = exception;
		}

		public Exception Exception { get; private set; }
	}
}
