using System;

namespace Devart.Common
{
	/// <summary>
	/// Tracks when a connection is in use and, when it is lost, asks the ConnectionLost handlers
	/// whether to reconnect and retry (only with LocalFailover on, outside a transaction).
	/// </summary>
	public sealed class LocalFailoverManager
	{
		private readonly DbConnectionBase connection;
		private int useCount;

		internal LocalFailoverManager(DbConnectionBase connection)
		{
			this.connection = connection;
		}

		public IDisposable StartUse()
		{
			return StartUse(false);
		}

		/// <summary>
		/// Marks the connection as in use until the result is disposed; calls nest.
		/// </summary>
		public IDisposable StartUse(bool beginsTransaction)
		{
			useCount++;
			return new Use(this);
		}

		public RetryMode DoLocalFailoverEvent(object sender, ConnectionLostCause cause, RetryMode retryMode, Exception ex)
		{
			// Only the outermost use retries, so a retry re-runs the whole operation once.
			if (useCount > 1)
				return RetryMode.Raise;
			return connection.OnConnectionLost(sender, cause, retryMode, ex);
		}

		private sealed class Use : IDisposable
		{
			private LocalFailoverManager owner;

			public Use(LocalFailoverManager owner)
			{
				this.owner = owner;
			}

			public void Dispose()
			{
				if (owner != null)
					owner.useCount--;
				owner = null;
			}
		}
	}
}
