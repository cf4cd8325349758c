/*
 * Adapts the shared compare command-line flow to PostgreSQL data comparison by overriding hooks of
 * CompareCommandLineWorker. AppendProviderInfo writes host, port, database and server version
 * lines into the report header. AnalyzeSynchronizationArguments warns about synchronization
 * switches given without a synchronization. SetOptionValue couples DropKeys and
 * DisableForeignKeys, StartSynchronize hands trigger state from the comparison to the
 * synchronization, and GenerateComparisonReport picks a PostgreSQL renderer. The
 * foreignKeyIsOptionSet flag persists between SetOptionValue calls, so the order in which options
 * are applied changes the result.
 */
using System;
using Devart.SytaTor.Data;
using System.Collections.Generic;

using Devart.Shell;
using Devart.Shell.Common;

using Devart.Data.PostgreSql;

using Devart.SytaTor;
using Devart.SytaTor.Base;
using Devart.SytaTor.Common;
using Devart.SytaTor.Common.PostgreSql;
using Devart.SytaTor.PostgreSql;


using Devart.SytaTor.Compare;
using Devart.SytaTor.Compare.Cache;
using Devart.SytaTor.Compare.PostgreSql;

using PgSqlDataReports;
using PgSqlComparisonReports;

namespace PgSqlCompareCli
{
    /// <summary>
    /// Command-line worker for PostgreSQL data comparison. It writes the connection details into
    /// the report and keeps the foreign-key options consistent.
    /// </summary>
    class PgSqlCompareCommandLineWorker : CompareCommandLineWorker
    {
        /// <summary>
        /// Set once DropKeys has turned on DisableForeignKeys, so a later DisableForeignKeys switch
        /// cannot undo it.
        /// </summary>
        private bool foreignKeyIsOptionSet;

        #region ctor
        /// <summary>
        /// Passes the container and provider to the base and starts each worker with the DropKeys
        /// coupling flag cleared.
        /// </summary>
        public PgSqlCompareCommandLineWorker(IIocContainer container, CompareCommandLineProvider provider)
            : base(container, provider)
        {
            foreignKeyIsOptionSet = false;
        }
        #endregion

        #region metadataProvider
        protected override void AppendProviderInfo(DatabaseMetadataProvider provider, string prefix, bool isSource)
        {
            // Only live databases are reported. The host, port and database come from the parsed
            // connection string.
            if (provider.Type == StorageTypes.Database)
            {
                // The connection string is parsed once and the builder supplies host, port and
                // database for the lines below, while the server version comes from the provider
                // itself.
                PgSqlConnectionStringBuilder csb = new PgSqlConnectionStringBuilder(provider.ConnectionSupport.ConnectionString);
                // The first header line names the side, using the source text when isSource is
                // true and the target text otherwise, filled with the database data source type.
                ReportBuilder.AddRecord("MainHeader", string.Format(isSource ? CompareSR.CmdLineSource : CompareSR.CmdLineTarget, Devart.Shell.SR.DataSourceType_Database));
                ReportBuilder.AddRecord("MainHeader", prefix, PgSqlCompareSR.CmdLineHost, "=", csb.Host);
                ReportBuilder.AddRecord("MainHeader", prefix, PgSqlCompareSR.CmdLinePort, "=", csb.Port);
                ReportBuilder.AddRecord("MainHeader", prefix, Devart.SytaTor.CompareSR.CmdLineDatabase, "=", csb.Database);
                ReportBuilder.AddRecord("MainHeader", prefix, Devart.SytaTor.CompareSR.CmdLineServerVersion, "=", provider.ServerInformation.ServerVersion);
            }
        }

        #endregion metadataProvider

         #region Synchronization logic
        protected override void AnalyzeSynchronizationArguments(IDictionary<string, ICommandLineOption> commandLineOptions)
        {
            // options stays null when a synchronization is being run, so the method returns
            // without checking any switch.
            IOptionGroup options = null;
            if (comparisonType != ComparisonType.Synchronization)
            {
                // The group is created only so that its option names can be listed from its type;
                // none of its values are read.
                options = new PgSqlDataSynchronizationOptionGroup();
            }
            if (options == null)
                return;

            // Any synchronization option given on the command line without a synchronization is
            // reported as a warning.
            foreach (OptionGroup.OptionInfo optionInfo in OptionGroup.OptionGroupInfo.FromType(options.GetType()).Options)
            {
                ICommandLineOption o;
                // A switch matches only when a dictionary key equals the option member's name
                // under the dictionary's own comparer.
                if (commandLineOptions.TryGetValue(optionInfo.MemberInfo.Name, out o))
                {
                    // The record goes under "Error" but uses the sync option warning text, and the
                    // loop continues with the next option.
                    ReportBuilder.AddRecord("Error", string.Format(CompareSR.CmdLineSyncOptionWarning, o.Name));
                }
            }
        }
         
        protected override void StartSynchronize(IStorageSynchronization synchronization, IStorageComparison comparison)
        {
            if (comparisonType == ComparisonType.Synchronization)
            {
                // When the type is Synchronization, both casts require data comparison and data
                // synchronization objects; any other type throws InvalidCastException.
                DataSynchronization dataSync = (DataSynchronization)synchronization;
                // Passes the DDL trigger state seen during comparison on to the synchronization
                // before it starts.
                dataSync.TargetEnabledTriggers = ((DataComparison)comparison).TargetEnabledDdlTriggers;
                dataSync.TargetDdlTriggersCount = ((DataComparison)comparison).TargetDdlTriggersCount;
            }

            base.StartSynchronize(synchronization, comparison);
        }

        protected override void SetOptionValue(IOptionGroup options, OptionGroup.OptionInfo optionInfo, ICommandLineOption option)
        {
            // Turning DropKeys on also turns on DisableForeignKeys. Turning DisableForeignKeys off
            // also turns off DropKeys. So DropKeys never runs with foreign keys enabled.
            if (optionInfo.MemberInfo.Name == "DropKeys")
            {
                // The converted argument is unboxed to bool, so a non-boolean value throws
                // InvalidCastException here.
                bool dropKeysEnabled = (bool)GetOptionValueByArgument(option);
                options.SetValue("DropKeys", dropKeysEnabled);
                if (dropKeysEnabled)
                {
                    options.SetValue("DisableForeignKeys", dropKeysEnabled);
                    // From here on, a DisableForeignKeys switch skips the branch below and goes to
                    // the default handling. For example, with DropKeys on followed by
                    // DisableForeignKeys off, the second switch does not reach the DropKeys reset
                    // in that branch.
                    foreignKeyIsOptionSet = true;
                }
                // Returning skips base.SetOptionValue, so DropKeys is set only by the SetValue
                // call above.
                return;
            }
            else
                if (optionInfo.MemberInfo.Name == "DisableForeignKeys" && !foreignKeyIsOptionSet)
                {
                    bool disableForeignKeysEnabled = (bool)GetOptionValueByArgument(option);
                    options.SetValue("DisableForeignKeys", disableForeignKeysEnabled);
                    // Only a false value changes DropKeys; a true value leaves it as it was.
                    if (!disableForeignKeysEnabled)
                    {
                        options.SetValue("DropKeys", disableForeignKeysEnabled);
                    }
                    return;
                }
            // Every other option, and DisableForeignKeys once DropKeys has turned it on, goes
            // through the default handling.
            base.SetOptionValue(options, optionInfo, option);
    }
        #endregion// synchronization

        #region Comparison report/ Synchronization report/ Synchronization script

        protected override void GenerateComparisonReport(ComparisonReportOptionGroup reportOptions, IStorageComparison comparison)
        {
            IReportRenderer reportRenderer = null;

            if (comparison is DataComparison)
            {
                // Only the script and preview report types are supported for data comparison. Any
                // other type throws.
                switch (reportOptions.ReportType)
                {
                    // Script output uses the HTML renderer and preview output uses the Excel
                    // renderer; both receive the serializer and DML generator resolved from the
                    // container.
                    case ReportType.SynchronizationScript:
                        reportRenderer = new PgSqlHtmlReportRenderer(
                            reportOptions,
                            (DataComparison)comparison,
                            factory.Resolve<IDataSerializer>(),
                            factory.Resolve<IDmlGenerator>());
                        break;
                    case ReportType.SynchronizationPreview:
                        reportRenderer = new PgSqlXlsReportRenderer(
                            reportOptions,
                            (DataComparison)comparison,
                            factory.Resolve<IDataSerializer>(),
                            factory.Resolve<IDmlGenerator>());
                        break;
                    default:
                        throw new ArgumentException("reportOptions");
                }
            }

            // The renderer is disposed even when rendering fails.
            try
            {
                ReportBuilder.RenderReport(reportRenderer);
            }
            finally
            {
                // A renderer does not have to be disposable, so the as-cast makes the Dispose call
                // conditional.
                IDisposable disposableRenderer = reportRenderer as IDisposable;
                if (disposableRenderer != null)
                    disposableRenderer.Dispose();
            }
        }
        #endregion

    }
}
