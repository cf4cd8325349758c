/*
 * Gives one PostgreSQL error code its own formatted message and leaves every other exception to
 * the base handler.
 */
using System;
using System.Runtime.CompilerServices;
using Devart.Data.PostgreSql;

namespace Devart.SytaTor.PostgreSql
{
	public class PgSqlProviderErrorHandler : ProviderErrorHandler
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PgSqlProviderErrorHandler(object databaseProviderModule)
			: base(databaseProviderModule)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string GetCustomMessage(Exception ex)
		{
			// Only a PgSqlException whose ErrorCode is exactly "08006" gets the substitute format,
			// with its Error text inserted; all other cases fall through to the base message.
			if (ex is PgSqlException && ((PgSqlException)ex).ErrorCode == "08006")
			{
				return string.Format(PgSqlSR.FrontendProtocolErrorSubstitute, ((PgSqlException)ex).Error.ToString());
			}
			return base.GetCustomMessage(ex);
		}
	}
}
