using System;

namespace Devart.Shell
{
	public class AsyncOperationEventArgs : EventArgs
	{
		public AsyncOperationEventArgs(IAsyncOperation asyncOperation)
		{
			AsyncOperation = asyncOperation;
		}

		public IAsyncOperation AsyncOperation { get; private set; }

		/// <summary>
		/// What the operation hands its handlers.
		/// </summary>
		public object Parameter { get; set; }
	}
}
