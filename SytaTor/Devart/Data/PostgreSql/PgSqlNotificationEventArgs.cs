using System;

namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// A NOTIFY received by the connection.
	/// </summary>
	public class PgSqlNotificationEventArgs : EventArgs
	{
		private readonly int processId;
		private readonly string condition;
		private readonly string additionalMessage;

		internal PgSqlNotificationEventArgs(int processId, string condition, string additionalMessage)
		{
			this.processId = processId;
			this.condition = condition;
			this.additionalMessage = additionalMessage;
		}

		/// <summary>The server process that sent the notification.</summary>
		public int ProcessId { get { return processId; } }

		/// <summary>The channel name.</summary>
		public string Condition { get { return condition; } }

		/// <summary>The payload.</summary>
		public string AdditionalMessage { get { return additionalMessage; } }
	}
}
