/*
 * Supplies the PostgreSQL details for the Excel data comparison report. For a database side,
 * GetProviderInfo builds a name-to-value map from the schema name, the host and port parsed from
 * the connection string, and the server version; other storage types fall back to the base.
 * GetProvider picks the PostgreSQL provider from the service by its id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Devart.Shell;
using Devart.SytaTor.Compare;
using Devart.SytaTor.Compare.Cache;
using Devart.Data.PostgreSql;
using Constants = Devart.SytaTor.Constants;
using Devart.SytaTor.Compare.Report;
using Devart.Shell.Common.OptionGroup;
using Devart.SytaTor.Compare.Options;
using Devart.SytaTor;
using Devart.SytaTor.PostgreSql;
using Devart.Data;

namespace PgSqlComparisonReports
{
	class PgSqlXlsReportRenderer : DataComparisonXlsReportRenderer
	{
		public PgSqlXlsReportRenderer(ComparisonReportOptionGroup optionCollection, DataComparison comparison,
			IDataSerializer serializer, IDmlGenerator generator)
			: base(optionCollection, comparison, serializer, generator)
		{
		}

		protected override string GetServerName(string connectionString)
		{
			// Returns only the host; the port is reported in its own entry through GetPort.
			return new PgSqlConnectionStringBuilder(connectionString).Host;
		}

		protected override IDictionary<string, object> GetProviderInfo(IMetadataProvider provider)
		{
			if (provider.Type == StorageTypes.Db)
			{
				Dictionary<string, object> mapping = new Dictionary<string, object>();
				var pgSqlProvider = provider as DatabaseMetadataProvider;
				// Entries are assigned through the indexer, so a database side yields these four
				// keys, and equal key strings would keep only the last value.
				mapping[GlossaryRes.Database] = pgSqlProvider.SchemaName;
				mapping[PgSqlCompareSR.CmdLineHost] = GetServerName(pgSqlProvider.ConnectionSupport.ConnectionString);
				mapping[PgSqlCompareSR.CmdLinePort] = GetPort(pgSqlProvider.ConnectionSupport.ConnectionString);
				mapping[CompareSR.CmdLineServerVersion] = pgSqlProvider.ServerInformation.ServerVersion;
				return mapping;
			}
			else
				return base.GetProviderInfo(provider);
		}

		protected override IDatabaseProvider GetProvider(IDatabaseProviderService service)
		{
			return service[Constants.PgSqlProviderId];
		}


		/// <summary>
		/// Parses the connection string again and returns the port as text, so port 5432 becomes
		/// "5432".
		/// </summary>
		private string GetPort(string connectionString)
		{
			var pgSqlConnectionStringBuilder = new PgSqlConnectionStringBuilder(connectionString);
			return pgSqlConnectionStringBuilder.Port.ToString();
		}
	}
}
