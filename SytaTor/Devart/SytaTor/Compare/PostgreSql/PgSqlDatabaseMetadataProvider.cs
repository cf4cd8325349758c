using System;
using System.Collections.Generic;
using Devart.SytaTor.Compare.PostgreSql.Metadata;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjectModels.PostgreSql;
using Devart.SytaTor.PostgreSql.Metadata;
using Devart.SytaTor.PostgreSql;
using System.Globalization;
using Devart.SytaTor.Utils;

namespace Devart.SytaTor.Compare.PostgreSql
{
	/// <summary>
	/// Metadata provider for a PostgreSQL database that can list schemas and cancel that listing.
	/// </summary>
	public class PgSqlDatabaseMetadataProvider : DatabaseMetadataProvider, ISchemaMetadataProvider
	{
		private bool needInterruptSchemas;
		private volatile bool schemasInProgress;
		private object dataSource;

		/// <summary>
		/// Initializes a new instance of the <see cref="PgSqlDatabaseMetadataProvider"/> class.
		/// </summary>
		public PgSqlDatabaseMetadataProvider()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PgSqlDatabaseMetadataProvider"/> class.
		/// </summary>
		/// <param name="databaseName">The name of the database.</param>
		/// <param name="connectionSupport"><see cref="IDataConnectionSupport"/> that provides connection to database.</param>
		public PgSqlDatabaseMetadataProvider(string databaseName, IDataConnectionSupport connectionSupport)
			: base(databaseName, connectionSupport)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PgSqlDatabaseMetadataProvider"/> class.
		/// </summary>
		/// <param name="databaseName">The name of the database.</param>
		/// <param name="connectionSupport"><see cref="IDataConnectionSupport"/> that provides connection to database.</param>
		public PgSqlDatabaseMetadataProvider(string databaseName, IDataConnectionSupport connectionSupport, object dataSource)
			: this(databaseName, connectionSupport)
		{
			this.dataSource = dataSource;
		}

		#region Overrides of DatabaseMetadataProvider

		/// <summary>
		/// Gets the name of the database.
		/// </summary>
		/// <value>The name of the database.</value>
		public override string Name
		{
			get
			{
				Devart.Data.PostgreSql.PgSqlConnectionStringBuilder csb = new Devart.Data.PostgreSql.PgSqlConnectionStringBuilder(this.connectionSupport.ConnectionString);
				// Name includes the schema, host and port taken from the connection string.
				return String.Format(CultureInfo.CurrentCulture, PgSqlCompareSR.MetadataProviderNameFormat, this.schemaName, csb.Host, csb.Port);
			}
		}

		#endregion

		/// <summary>
		/// Gets the data source for generation a document.
		/// </summary>
		public object DataSource
		{
			get { return this.dataSource; }
		}

		#region Implementation of ISchemaMetadataProvider

		public IDictionary<string, string> GetSchemas(bool forceUpdate)
		{
			if (!IsValid)
				return null;

			IDictionary<string, string> schemas = new Dictionary<string, string>();
			try
			{
				// The flag is up only while the connection opens, so a cancel during that phase
				// returns false.
				this.schemasInProgress = true;
				this.connectionSupport.Open();
				this.schemasInProgress = false;
				string schemasText = PgMetadataSql.GetSchemasText(connectionSupport.ServerInformation);
				QueryHelper.ExecuteReader(this.connectionSupport, string.Format(CultureInfo.InvariantCulture, schemasText),
					delegate(System.Data.IDataReader reader)
					{
						// The loop checks the interrupt flag before each row, so a cancel stops
						// reading and returns the schemas read so far. A duplicate schema name
						// would throw from Add.
						while (!needInterruptSchemas && reader.Read())
							schemas.Add(reader.GetString(reader.GetOrdinal("object_name")), String.Empty);
					}, this.schemaName);
			}
			finally
			{
				// Reset in finally so one cancel affects only the current listing, even if it
				// fails.
				this.needInterruptSchemas = false;
			}
			return schemas;
		}

		public bool CancelSchemasDecribe()
		{
			// Returns false while the connection is still opening; the interrupt flag is set
			// either way.
			bool cancel = !schemasInProgress;
			this.needInterruptSchemas = true;
			return cancel;
		}

		#endregion
	}
}
