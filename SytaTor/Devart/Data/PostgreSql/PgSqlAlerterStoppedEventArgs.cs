using System;

namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// The alerter stopped listening.
	/// </summary>
	public class PgSqlAlerterStoppedEventArgs : EventArgs
	{
		internal PgSqlAlerterStoppedEventArgs()
		{
		}
	}
}
