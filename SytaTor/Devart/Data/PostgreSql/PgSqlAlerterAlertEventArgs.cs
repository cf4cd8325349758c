using System;

namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// A notification on a channel an alerter listens to.
	/// </summary>
	public class PgSqlAlerterAlertEventArgs : EventArgs
	{
		private readonly string alertName;
		private readonly string payload;

		internal PgSqlAlerterAlertEventArgs(string alertName, string payload)
		{
			this.alertName = alertName;
			this.payload = payload;
		}

		public string AlertName { get { return alertName; } }

		public string Payload { get { return payload; } }
	}
}
