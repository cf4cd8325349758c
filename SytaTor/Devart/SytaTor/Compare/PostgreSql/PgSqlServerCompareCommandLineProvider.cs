/*
 * Adapts the generic command-line comparison provider to PostgreSQL. The constructor reshapes the
 * option set, and the overrides trim help output and supply PostgreSQL examples, option groups and
 * the worker. Connection details move in both directions. Switch values such as server, port,
 * user, database and password are stored on a PostgreSqlProviderAttributes, and a full connection
 * string is split back into those same fields by UpdateProviderAttributesFromConnectionString.
 * GetProviderByArguments then builds a connection string if none was given, reuses a connection
 * the connection service finds for it or creates a new connection-support object, and wraps the
 * result in a PgSqlDatabaseMetadataProvider.
 */
using System;
using System.Collections.Generic;

using Devart.Data.PostgreSql;

using Devart.Shell;
using Devart.Shell.Common;

using Devart.SytaTor;
using Devart.SytaTor.Base;
using Devart.SytaTor.Common;
using Devart.SytaTor.Common.PostgreSql;
using Devart.SytaTor.Compare;

using Devart.SytaTor.PostgreSql;
using Devart.SytaTor.DbObjects.PostgreSql;


using Devart.SytaTor.Compare.PostgreSql;
using Devart.SytaTor.Data;

using PgSqlCompareCli;


namespace Devart.SytaTor.Compare.PostgreSql
{
	public sealed class PgSqlServerCompareCommandLineProvider: CompareCommandLineProvider
	{
        public PgSqlServerCompareCommandLineProvider(IIocContainer container)
            : base(container)
		{
            // Registers the PostgreSQL-specific options, each under a long option name and a short
            // command-line switch.
            this.AddOption("ExecuteAsSingleTransaction", "tran", true);
            this.AddOption("DisableDdlTriggers", "noddl", true);
            this.AddOption("IgnoreSerialColumns", "miserial", true);
            this.AddOption("DisableRules", "norules", true);
            this.AddOption("BulkInsert", "bulk");

            // These base options are dropped for PostgreSQL; IsIgnoreTime is additionally kept out
            // of data synchronization in NeedToAppendOption.
            this.RemoveOption("IsIgnoreTime");
            this.RemoveOption("RestoreConstraintsWithCheck");
            
		}

        #region Overrides
        protected override string ConnectToLiveDbDescription
		{
            get { return PgSqlCompareSR.CmdLineDescSource1; }
		}

        /// <summary>
        /// Starts from the base description map and strips the mask-related switches so they are
        /// not listed in help output.
        /// </summary>
        public override IDictionary<string, string> GetOptionsDescription(string argument)
        {
            IDictionary<string, string> options = base.GetOptionsDescription(argument);
            options.Remove("micolmask");
            options.Remove("micolmask");
            options.Remove("miobjmask");
            options.Remove("meobjmask");

            return options;
        }

        /// <summary>
        /// Only general data-compare help, with no option named, gets the PostgreSQL examples:
        /// ("datacompare", null) returns them, while ("datacompare", "x") or any other argument
        /// falls through to the base.
        /// </summary>
        public override string GetSamples(string argumentName, string optionName)
        {
            if (argumentName == "datacompare" && string.IsNullOrEmpty(optionName))
            {
                return PgSqlCompareSR.CmdLineDataCompareExamples;
            }
            else
            {
                return base.GetSamples(argumentName, optionName);
            }
        }


		/// <summary>
		/// Supplies the PostgreSQL worker, handing it the shared container and this provider.
		/// </summary>
		protected override CompareCommandLineWorker CreateCompareCommandLineWorker()
		{
			return new PgSqlCompareCommandLineWorker(Container, this);
		}
        /// <summary>
        /// Database backup is never offered here, whether for schema or data comparison; every
        /// other option defers to the base rule.
        /// </summary>
        protected override bool IsOptionAvailable(string optionName, bool forSchemaComparison)
        {
            if (optionName == "BackupDatabase")
            {
                return false;
            }
            return base.IsOptionAvailable(optionName, forSchemaComparison);
        }
        /// <summary>
        /// True selects the comparison option group, false the synchronization option group.
        /// </summary>
        protected override IOptionGroup GetDataComparisonOptions(bool comparisonOptions)
        {
            if (comparisonOptions)
            {
                return new PgSqlDataComparisonOptionGroup();
            }
            else
            {
                return new PgSqlDataSynchronizationOptionGroup();
            }
        }

        /// <summary>
        /// Only database storage produces a metadata provider; every other storage type returns
        /// null.
        /// </summary>
        protected override IMetadataProvider GetProviderByArguments(ProviderAttributes provider)
        {
            if (provider.ProviderType == StorageTypes.Database)
            {
                PostgreSqlProviderAttributes psProvider = provider as PostgreSqlProviderAttributes;
                

                // With no explicit connection string, one is built from the separate switches. A
                // port that was never given (0) keeps the builder's default.
                if (string.IsNullOrEmpty(provider.Connection))
                {
                    PgSqlConnectionStringBuilder cfg = new PgSqlConnectionStringBuilder();

                    cfg.Host = psProvider.Server;
                    if (psProvider.Port != 0)
                        cfg.Port = psProvider.Port;
                    cfg.UserId = psProvider.User;
                    cfg.Database = psProvider.Database;
                    cfg.Password = psProvider.Password;
                    cfg.ConnectionTimeout = 120;

                    // psProvider and provider are the same object, so the lookup below reads this
                    // built string through provider.Connection.
                    psProvider.Connection = cfg.ToString();
                }

                
                // Asks the connection service for a registered PostgreSQL connection with this
                // exact string; if one exists its connection support is reused, otherwise a fresh
                // support object is created and given the string.
                IDataConnection conn = ServiceManager.GetService<IDataConnectionService>().FindConnection(SytaTor.Constants.PgSqlProviderId, provider.Connection, string.Empty);
                IDataConnectionSupport connection = null;
                
                if (null == conn)
                {
                    connection = (IDataConnectionSupport)ServiceManager.GetService<IDatabaseProviderService>()[SytaTor.Constants.PgSqlProviderId].CreateObject("DataConnectionSupport");
                    connection.ConnectionString = provider.Connection;
                }
                else
                    connection = conn.ConnectionSupport;
                
                // The metadata provider pairs the attributes' database name with whichever
                // connection support was chosen above.
                return new PgSqlDatabaseMetadataProvider(provider.Database, connection);
            }

            return null;
        }

    	/// <summary>
    	/// Copies the given connection string, switches its database, and overwrites the password
    	/// with a placeholder, so the returned text never carries the real password.
    	/// </summary>
    	protected override string GetConnectionString(string connectionString, string databaseName)
        {
            PgSqlConnectionStringBuilder csb = new PgSqlConnectionStringBuilder(connectionString);
            csb.Database = databaseName;
            csb.Password = "<type_password_here>";
            return csb.ToString();
        }

        /// <summary>
        /// Returns the PostgreSQL subtype so a port can be stored; the casts in the other overrides
        /// rely on receiving this type.
        /// </summary>
        protected override ProviderAttributes CreateProviderAttributes(StorageTypes storageTypes)
        {
            return new PostgreSqlProviderAttributes(storageTypes);
        }

        /// <summary>
        /// Only the port parameter, matched case-insensitively, is handled here; the rest go to the
        /// base. An empty or non-integer value throws MessageException when throwExceptionOnError
        /// is set and otherwise returns false. For example, "5432" sets Port to 5432 and returns
        /// true, while "abc" fails.
        /// </summary>
        protected override bool ValidateConnectionParameter(string name, string value, ref ProviderAttributes provider, string switchName, bool throwExceptionOnError, string parentSwitch)
        {
            PostgreSqlProviderAttributes psProvider = provider as PostgreSqlProviderAttributes;

            if (string.Equals(name, "port", StringComparison.OrdinalIgnoreCase))
            {
                if (string.IsNullOrEmpty(value))
                {
                    if (throwExceptionOnError)
                    {
                        throw new MessageException(string.Format(SytaTor.CompareSR.CmdLineEmptyParameter, name, switchName));
                    }
                    return false;
                }
                int port;
                if (!int.TryParse(value, out port))
                {
                    if (throwExceptionOnError)
                    {
                        throw new MessageException(string.Format(SytaTor.CompareSR.CmdLineInvalidArgumentParameter, switchName, name, parentSwitch));
                    }
                    return false;
                }
                psProvider.Port = port;
                return true;
            }
            else
            {
                return base.ValidateConnectionParameter(name, value, ref provider, switchName, throwExceptionOnError, parentSwitch);
            }
        }

        /// <summary>
        /// Reverses the string-building path by splitting an explicit connection string into the
        /// separate fields. It returns without change when there is no string or when the
        /// attributes are not the PostgreSQL type. A parse failure is rethrown as ArgumentException
        /// carrying the string, the parser's message and the inner exception. Port is always taken
        /// from the builder, so a string that omits it yields the builder's value.
        /// </summary>
        protected override void UpdateProviderAttributesFromConnectionString(ref ProviderAttributes provider)
        {
            if (string.IsNullOrEmpty(provider.Connection))
            {
                return;
            }

            PostgreSqlProviderAttributes psProvider = provider as PostgreSqlProviderAttributes;
            if (psProvider == null)
            {
                return;
            }
            PgSqlConnectionStringBuilder connStrBuilder;
            try
            {
                connStrBuilder = new PgSqlConnectionStringBuilder(psProvider.Connection);
            }
            catch (Exception ex)
            {
                string err = string.Format(Devart.SytaTor.DbErrorsRes.InvalidConnectionString, psProvider.Connection, ex.Message);
                throw new ArgumentException(err, ex);
            }
            psProvider.Database = connStrBuilder.Database;
            psProvider.Server = connStrBuilder.Host;
            psProvider.Port = connStrBuilder.Port;
            psProvider.User = connStrBuilder.UserId;
            psProvider.Password = connStrBuilder.Password;
        }

        #region PgSql Synchronization
        /// <summary>
        /// During synchronization, IsIgnoreTime is left out for data option groups; every other
        /// combination is appended.
        /// </summary>
        protected override bool NeedToAppendOption(ComparisonType comparisonType, string optionName, IOptionGroup options, IServerInformation serverInformation)
        {
            if ((comparisonType == ComparisonType.Synchronization) &&
                (optionName == "IsIgnoreTime") &&
                (options is DataComparisonOptionGroup))
            {
                return false;
            }

            return true;
        }
        #endregion PgSql Synchronization
        #endregion
    }
}
