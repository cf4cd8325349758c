/*
 * Supplies the PostgreSQL details for the HTML data comparison report. GetProviderHtml gathers the
 * database, host, port and server version for a database side and renders each pair as an indented
 * table row. GetDatabaseProvider resolves the PostgreSQL provider, ValidateOptionToRender hides
 * one option from the listed options, and GetServerName joins host and port.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Devart.Shell;
using Devart.SytaTor;
using Devart.SytaTor.Compare;
using Devart.SytaTor.Compare.Options;
using Devart.SytaTor.Compare.Report;
using Devart.SytaTor.Compare.Cache;
using Devart.Shell.Common.OptionGroup;
using Devart.SytaTor.PostgreSql;
using Devart.Data.PostgreSql;
using Constants = Devart.SytaTor.Constants;

namespace PgSqlDataReports
{
	sealed class PgSqlHtmlReportRenderer : DataComparisonHtmlReportRenderer
	{
		#region Constructors

		public PgSqlHtmlReportRenderer(ComparisonReportOptionGroup options, DataComparison comparison, IDataSerializer serializer, IDmlGenerator generator)
			: base(options, comparison, serializer, generator)
		{
		}

		#endregion

		/// <summary>
		/// Names the database compared (SchemaName), as the CSV and Excel renderers do.
		/// </summary>
		protected override string GetProviderHtml(IMetadataProvider provider)
		{
			Dictionary<string, string> mapping = new Dictionary<string, string>();
			if (provider.Type == StorageTypes.Db)
			{
				DatabaseMetadataProvider pgSqlProvider = provider as DatabaseMetadataProvider;
				PgSqlConnectionStringBuilder builder = new PgSqlConnectionStringBuilder(pgSqlProvider.ConnectionSupport.ConnectionString);
				mapping.Add(GlossaryRes.Database, pgSqlProvider.SchemaName);
				mapping.Add(PgSqlCompareSR.CmdLineHost, builder.Host);
				mapping.Add(PgSqlCompareSR.CmdLinePort, builder.Port.ToString());
				mapping.Add(CompareSR.CmdLineServerVersion, pgSqlProvider.ServerInformation.ServerVersion);
			}

			// A side that is not a database leaves the map empty and gets an empty string, so no
			// rows are emitted for it.
			if (mapping.Count == 0)
				return string.Empty;

			StringBuilder sb = new StringBuilder();
			
			foreach (string key in mapping.Keys)
			{
				// A line break goes only between rows, so the result has no leading or trailing
				// newline.
				if (sb.Length > 0)
					sb.AppendLine();
				sb.AppendFormat(cultureInfo,
				"                <tr valign=\"top\">\r\n                  <td>{0}</td>\r\n                  <td>{1}</td>\r\n                </tr>",
				key, mapping[key]);
			}

			return sb.ToString();
		}

		protected override IDatabaseProvider GetDatabaseProvider(IDatabaseProviderService service)
		{
			return service[Constants.PgSqlProviderId];
		}

		protected override bool ValidateOptionToRender(OptionInfo option)
		{
			var optionName = option.MemberInfo.Name;
			// Only the option whose member is named IsIgnoreTime is hidden; every other option is
			// decided by the base.
			if (optionName == "IsIgnoreTime")
				return false;

			return base.ValidateOptionToRender(option);
		}

		protected override string GetServerName(string connectionString)
		{
			var builder = new PgSqlConnectionStringBuilder(connectionString);
			// Host and port are joined with a colon, so host db1 with port 5432 gives "db1:5432".
			return String.Format("{0}:{1}", builder.Host, builder.Port);
		}
	}
}
