/*
 * Supplies the PostgreSQL details for the CSV data comparison report. For a database side,
 * GetProviderInfo returns four name-and-value rows: database, host, port and server version. The
 * CSV base writes each row as one quoted line after the side's title line. Other storage types get
 * the base's single row holding the side's name.
 */
using System;
using System.Collections.Generic;
using Devart.Shell;
using Devart.SytaTor;
using Devart.SytaTor.Compare;
using Devart.SytaTor.Compare.Options;
using Devart.SytaTor.Compare.Cache;
using Devart.Shell.Common.OptionGroup;
using Devart.SytaTor.Compare.Report;
using Devart.SytaTor.PostgreSql;
using Devart.Data.PostgreSql;
using Constants = Devart.SytaTor.Constants;

namespace Reporting.PgSqlCsv
{
	sealed class PgSqlCsvReportRenderer : DataComparisonCsvReportRenderer<DataComparisonObject>
	{
		#region Constructors

		public PgSqlCsvReportRenderer(ComparisonReportOptionGroup options, DataComparison comparison
			, IDataSerializer serializer, IDmlGenerator generator)
			: base(options, comparison, serializer, generator)
		{
		}

		#endregion

		#region ComparisonReportRenderer

		protected override string GetServerName(string connectionString)
		{
			// Only the host is returned; the port goes into its own row through GetPort.
			return new PgSqlConnectionStringBuilder(connectionString).Host;
		}

		protected override IDatabaseProvider GetProvider(IDatabaseProviderService service)
		{
			return service[Constants.PgSqlProviderId];
		}

		protected override List<string[]> GetProviderInfo(IMetadataProvider provider)
		{
			List<string[]> mapping = new List<string[]>();

			if (provider.Type == StorageTypes.Db)
			{
				var pgSqlProvider = provider as DatabaseMetadataProvider;
				// The rows appear in the report in this order, because the base writes the list as
				// it comes.
				mapping.AddRange(new string[][]
				{
					new string [] { GlossaryRes.Database,                     pgSqlProvider.SchemaName },
					new string [] { PgSqlCompareSR.CmdLineHost,               GetServerName(pgSqlProvider.ConnectionSupport.ConnectionString) },
					new string [] { PgSqlCompareSR.CmdLinePort,               GetPort(pgSqlProvider.ConnectionSupport.ConnectionString)},
					new string [] { CompareSR.CmdLineServerVersion,           pgSqlProvider.ServerInformation.ServerVersion },
				});

				return mapping;
			}
			else
				return base.GetProviderInfo(provider);
		}

		/// <summary>
		/// Builds a fresh connection string parser and turns its port number into text, so 5432 is
		/// written as "5432".
		/// </summary>
		private string GetPort(string connectionString)
		{
			var pgSqlConnectionStringBuilder = new PgSqlConnectionStringBuilder(connectionString);
			return pgSqlConnectionStringBuilder.Port.ToString();
		}

		#endregion
	}
}
