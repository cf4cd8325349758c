using System.Text;

namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// Session settings a connection's readers and handler consult.
	/// </summary>
	internal sealed class ConnectionSettings
	{
		private readonly ConnectionContext context;

		public ConnectionSettings(ConnectionContext context)
		{
			this.context = context;
		}

		/// <summary>
		/// While set, notices are kept and handed over together once the answer is read.
		/// </summary>
		internal bool HoldNotices { get; set; }

		public bool bw() { return HoldNotices; }

		public Encoding GetEncoding() { return context.ak().Encoding(); }

		/// <summary>
		/// Whether timestamps with time zone are given as DateTimeOffset.
		/// </summary>
		public bool IsCommandBuilderMode() { return context.GetConnectionOptions().AllowDateTimeOffset(); }
	}
}
