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

		public AsyncExceptionEventArgs(IAsyncOperation asyncOperation, Exception exception)
			: this(exception)
		{
			AsyncOperation = asyncOperation;
		}

		/// <summary>
		/// The operation that failed.
		/// </summary>
		public IAsyncOperation AsyncOperation { get; private set; }

		public Exception Exception { get; private set; }
	}
}
