using System;

namespace Devart.Common
{
	/// <summary>
	/// Data of the ConnectionLost event; the handler sets RetryMode to ask for a reconnect and retry.
	/// </summary>
	public class ConnectionLostEventArgs : EventArgs
	{
		private readonly object component;
		private readonly ConnectionLostCause cause;
		private readonly Exception exception;

		public ConnectionLostEventArgs(object component, ConnectionLostCause cause, RetryMode retryMode, Exception exception)
		{
			this.component = component;
			this.cause = cause;
			this.exception = exception;
			RetryMode = retryMode;
		}

		public object Component { get { return component; } }

		public ConnectionLostCause Cause { get { return cause; } }

		public Exception Exception { get { return exception; } }

		public RetryMode RetryMode { get; set; }
	}
}
