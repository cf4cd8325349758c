/*
 * Writes provider events to System.Diagnostics.Trace under the PgSqlMonitor category. IsActive is
 * static, and the IDbMonitor property forwards to it, so switching any instance on or off switches
 * tracing for every connection in the process.
 */
using System;
using System.Diagnostics;
using Devart.SytaTor;
using Devart.SytaTor.Data;

namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// Traces the provider's calls (commits, rollbacks, errors) to System.Diagnostics.Trace while
	/// IsActive is set.
	/// </summary>
	public class PgSqlMonitor : IDbMonitor
	{
		public PgSqlMonitor()
		{
		}

		public static bool IsActive { get; set; }

		bool IDbMonitor.IsActive
		{
			get { return IsActive; }
			set { IsActive = value; }
		}

		internal static void TraceCommit(MonitorTracePoint point, PgSqlConnection connection)
		{
			Write(point + " commit on " + connection.Host);
		}

		internal static void TraceRollback(MonitorTracePoint point, PgSqlConnection connection)
		{
			Write(point + " rollback on " + connection.Host);
		}

		internal static void DoException(Exception ex, PgSqlConnection connection)
		{
			Write("Error on " + connection.Host + ": " + ex.Message);
		}

		internal static void Enter(Exception ex, ConnectionContext context)
		{
			Write("Error while reading: " + ex.Message);
		}

		private static void Write(string text)
		{
			// Messages are already built when this check runs; only the Trace write is skipped
			// while inactive.
			if (IsActive)
				Trace.WriteLine(text, "PgSqlMonitor");
		}
	}
}
