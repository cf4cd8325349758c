using System;

namespace Devart.Shell
{
	/// <summary>
	/// An error of work that ran in the background.
	/// </summary>
	public class AsyncExceptionEventArgs : EventArgs
	{
		public AsyncExceptionEventArgs(Exception exception)
		{
			Exception = exception;
		}

		public Exception Exception { get; private set; }
	}
}
