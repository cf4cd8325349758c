/*
 * Registers the PostgreSQL compare services. PgSqlComparisonService goes into the parent container
 * as IComparisonService. A child container, keyed by that service type's GUID, then receives the
 * PostgreSQL implementations of documents, metadata, wizards, reports, caching, comparison,
 * serialization, synchronization strategies and options. Each Register call maps a concrete type
 * to the type it is resolved as, and a few use RegisterSingletone instead.
 */
using System.Runtime.CompilerServices;
using Devart.SytaTor.Compare;
using Devart.SytaTor.Compare.Cache;
using Devart.SytaTor.Compare.PostgreSql;
using Devart.SytaTor.Compare.Wizards;
using Devart.SytaTor.Compare.Wizards.PostgreSql;
using Devart.Shell;
using Devart.Shell.Resources;
using Devart.SytaTor;
using Devart.SytaTor.DbObjects;
using ComparisonServices;
using CompareDocuments;
using MappingPageControllers;
using Caching.PgSql;
using Views.DataObjects;
using PgSqlSerialization;
using DataFileSync;
using DataDirectSync;
using PgSqlCompareRules;

namespace Devart.SytaTor.PostgreSql
{
  public class PgSqlCompareIocModuleRegistration : IIocModuleRegistration
  {
    public void Register(IIocContainerBuilder parent)
    {
      parent.RegisterSingletone<PgSqlComparisonService, IComparisonService>();

      // PgSqlCompareModule.Container reads this child back with the same GUID from the PostgreSQL
      // provider's containers, so the key must stay the same in both places.
      IIocContainerBuilder child = parent.CreateContainer(typeof (PgSqlComparisonService).GUID);

      child.Register<PgSqlCompareDocumentFactory, IDocumentFactory>();
      child.Register<PgSqlDatabaseMetadataProvider, DatabaseMetadataProvider>();
      child.Register<DbObjectsMetadataProvider, IDbObjectsMetadataProvider>();
      child.Register<PgDbCustomQuery, DbCustomQuery>();
      child.Register<PgSqlDbCustomQueryDescriber, DbCustomQueryDescriber>();
      // CompareProviderSpecifics is served by the default implementation, not by a PostgreSQL
      // class.
      child.RegisterSingletone<DefaultCompareProviderSpecifics, CompareProviderSpecifics>();

      child.RegisterSingletone<PgSqlDatabaseSynchronizationHelper, DatabaseSynchronizationHelper>();
      child.Register<PgSqlDataComparisonWizard, IDataComparisonWizard>();
      child.Register<PgSqlDataSynchronizationWizard, DatabaseSynchronizationWizard<DataComparisonObject>>();
      child.Register<PgSqlDataComparisonWizardController, DataComparisonWizardController>();
      // The mapping page controller resolves to DataComparisonMappingPageController2, which adds
      // the map-owners command.
      child.Register<DataComparisonMappingPageController2, DataComparisonMappingPageController>();
      // Several controllers, forms and wizards are registered as their own type, so they are
      // resolved directly by that type from this container.
      child.Register<CompareController, CompareController>();
      child.Register<DifferentCompareController, DifferentCompareController>();
      child.Register<ComparisonReportWizard, ComparisonReportWizard>();
      // The report renderers by the format name the report wizard gives.
      child.Register<PgSqlDataReports.PgSqlHtmlReportRenderer, IReportRenderer>("html");
      child.Register<PgSqlComparisonReports.PgSqlXlsReportRenderer, IReportRenderer>("xls");
      child.Register<Reporting.PgSqlCsv.PgSqlCsvReportRenderer, IReportRenderer>("csv");
      // The cache builder and records reader are the PostgreSQL versions used when reading
      // compared data.
      child.Register<PgSqlCacheBuilder, ICacheBuilder>();
      child.Register<PgSqlRecordsReader, RecordsReader>();
      child.Register<DataComparisonCustomColumnMappingForm, DataComparisonCustomColumnMappingForm>();
      child.Register<CustomQueriesMappingForm, CustomQueriesMappingForm>();
      child.Register<MappingOwnersForm, MappingOwnersForm>();
      child.Register<FilterForm, FilterForm>();
      // DataComparisonView is registered under two service types, so either one resolves to it.
      child.Register<DataComparisonView, ComparisonControl<DataComparisonObject>>();
      child.Register<DataComparisonView, DataComparisonControl>();
      child.Register<CustomQueryEditControl, CustomQueryEditControl>();
      child.Register<DataObjectsView, DataObjectsViewControl>();
      child.RegisterSingletone<PgSqlTypesCompatibility, TypesCompatibility>();
      child.RegisterSingletone<PgSqlWhereExpressionValidator, WhereExpressionValidator>();

      // The core comparison, synchronization, object and mapper types are all PostgreSQL
      // subclasses, apart from the shared helper implementation.
      child.Register<PgSqlDataComparison, IDataComparison>();
      child.Register<PgSqlDataSynchronization, DataSynchronization>();
      child.Register<DataComparisonHelperImplementation, IDataComparisonHelper>();
      child.Register<PgSqlDataComparisonDescriber, DataComparisonDescriber>();
      child.Register<PgSqlDataComparisonObject, DataComparisonObject>();
      child.Register<PgSqlColumnComparisonObject, ColumnComparisonObject>();
      child.Register<PgSqlComparisonObjectMapper, DataComparisonObjectMapper>();
      child.Register<PgSqlDataSerializer, IDataSerializer>();
      child.Register<PgSqlDataCompareSerializer, DataCompareSerializer>();
      // The file, direct and plan synchronization strategies each map to their own abstract
      // strategy type.
      child.Register<DataFileRuleSyncStrategy, DataFileSynchronizationStrategy>();
      child.Register<DataDirectRuleSyncStrategy, DataDirectSynchronizationStrategy>();
      child.Register<PlanSynchronizationStrategyImplementation, DataPlanSynchronizationStrategy>();
      child.Register<DataComparisonOptions, IDataComparisonOptions>();
      // These option groups are the same types that PgSqlCompareModule.CreateOptionGroup builds
      // directly from their ids.
      child.Register<PgSqlDataSynchronizationOptionGroup, DataSynchronizationOptionGroup>();
      child.Register<PgSqlDataComparisonOptionGroup, DataComparisonOptionGroup>();
      child.Register<PgSqlCompareHelper, CompareHelper>();
      child.Register<Devart.SytaTor.DbObjectModels.Controllers.PostgreSql.PgSqlDmlGeneratorHelper, Devart.SytaTor.DbObjectModels.Controllers.DmlGeneratorHelper>();
      // Apart from the comparison service itself, DmlParameters is the only type registered on the
      // parent rather than the child.
      parent.Register<DmlParameters, DmlParameters>();
      // PgSqlCompareModule.GetCommandLineProvider also creates this provider directly, passing
      // this child container.
      child.Register<PgSqlServerCompareCommandLineProvider, CompareCommandLineProvider>();
    }
  }
}
