/*
 * Start splits the channel list and registers OnAlert and OnError with the connection session, and
 * Stop unregisters them. The private handlers re-raise each callback with the alerter as sender.
 * The listening array doubles as the active flag, so Start and Stop are idempotent.
 */
using System;

namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// Listens to NOTIFY on one or more channels (AlertName, comma-separated) through the
	/// connection's notification monitor, and raises Alert for each notification.
	/// </summary>
	public class PgSqlAlerter : IDisposable
	{
		private PgSqlConnection connection;
		private string alertName;
		private string[] listening;

		public PgSqlAlerter()
		{
		}

		public PgSqlAlerter(PgSqlConnection connection, string alertName)
		{
			this.connection = connection;
			this.alertName = alertName;
		}

		public PgSqlConnection Connection
		{
			get { return connection; }
			set { connection = value; }
		}

		public string AlertName
		{
			get { return alertName; }
			set { alertName = value; }
		}

		public bool IsActive { get { return listening != null; } }

		public event PgSqlAlerterAlertEventHandler Alert;

		public event PgSqlAlerterErrorEventHandler Error;

		public event PgSqlAlerterStoppedEventHandler Stopped;

		public void Start()
		{
			if (listening != null)
				return;
			if (connection == null)
				throw new InvalidOperationException("The alerter has no connection.");
			// "a, b,,c" gives a, b and c; a null name gives no channels, yet the alerter still
			// becomes active.
			string[] channels = Array.ConvertAll((alertName ?? string.Empty).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries), s => s.Trim());
			connection.GetConnectionSession().Listen(channels, OnAlert, OnError);
			// The alerter is marked active only after Listen returns, so a failed Listen leaves
			// Start free to be retried.
			listening = channels;
		}

		public void Stop()
		{
			string[] channels = listening;
			if (channels == null)
				return;
			// Cleared before unlistening, so a second Stop returns at once. Stopped fires even
			// when no channels were registered.
			listening = null;
			if (channels.Length > 0)
				connection.GetConnectionSession().Unlisten(channels, OnAlert, OnError);
			if (Stopped != null)
				Stopped(this, new PgSqlAlerterStoppedEventArgs());
		}

		private void OnAlert(object sender, PgSqlAlerterAlertEventArgs e)
		{
			// The handler is copied first, so a concurrent unsubscribe cannot null it between the
			// check and the call.
			PgSqlAlerterAlertEventHandler handler = Alert;
			if (handler != null)
				handler(this, e);
		}

		private void OnError(object sender, PgSqlAlerterErrorEventArgs e)
		{
			PgSqlAlerterErrorEventHandler handler = Error;
			if (handler != null)
				handler(this, e);
		}

		public void Dispose()
		{
			Stop();
		}
	}
}
