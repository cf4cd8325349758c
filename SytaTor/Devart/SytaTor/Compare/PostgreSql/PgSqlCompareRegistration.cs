using Caching.PgSql;
using ComparisonServices;
using Devart.Shell;
using Devart.SytaTor.Compare.Cache;
using Devart.SytaTor.DbObjectModels.Controllers.PostgreSql;
using PgSqlCompareRules;
using PgSqlSerialization;

namespace Devart.SytaTor.Compare.PostgreSql
{
	/// <summary>
	/// The PostgreSQL compare parts that a comparison, its synchronization, its report and the
	/// command line use, registered as 003's IocModuleRegistration names them (the comparison
	/// service in the provider's container, the parts in its child keyed by the service's
	/// GUID), with 007's DML generator and the records reader. 003's registration itself also
	/// names the wizards, views and forms of the comparison document, which are not built yet;
	/// it takes this one's place once they are.
	/// </summary>
	public class PgSqlCompareRegistration : IIocModuleRegistration
	{
		public void Register(IIocContainerBuilder parent)
		{
			parent.RegisterSingletone<PgSqlComparisonService, IComparisonService>();
			parent.Register<PgSqlDmlGenerator, IDmlGenerator>();
			IIocContainerBuilder child = parent.CreateContainer(typeof(PgSqlComparisonService).GUID);
			child.Register<PgSqlDataComparison, IDataComparison>();
			child.Register<PgSqlDataComparisonDescriber, DataComparisonDescriber>();
			child.Register<PgSqlComparisonObjectMapper, DataComparisonObjectMapper>();
			child.Register<DataComparisonObject, DataComparisonObject>();
			child.Register<PgSqlCompareHelper, CompareHelper>();
			child.Register<PgSqlDataSerializer, IDataSerializer>();
			child.Register<PgSqlCacheBuilder, ICacheBuilder>();
			child.Register<PgSqlRecordsReader, RecordsReader>();
			child.Register<PgSqlDataSynchronization, DataSynchronization>();
			child.Register<DataFileSynchronizationStrategy, DataFileSynchronizationStrategy>();
			child.Register<DataDirectSynchronizationStrategy, DataDirectSynchronizationStrategy>();
			child.Register<PgSqlDatabaseMetadataProvider, DatabaseMetadataProvider>();
			child.Register<CompareDocuments.PgSqlCompareDocumentFactory, IDocumentFactory>();
			child.Register<DataComparisonView, DataComparisonControl>();
			child.Register<Views.DataObjects.DataObjectsView, DataObjectsViewControl>();
			child.Register<Wizards.PostgreSql.PgSqlDataComparisonWizard, Wizards.IDataComparisonWizard>();
			child.Register<Wizards.PostgreSql.PgSqlDataComparisonWizardController, Wizards.DataComparisonWizardController>();
			child.Register<MappingPageControllers.DataComparisonMappingPageController2, Wizards.DataComparisonMappingPageController>();
			child.Register<Wizards.MappingOwnersForm, Wizards.MappingOwnersForm>();
			child.Register<Wizards.PostgreSql.PgSqlDataSynchronizationWizard, Wizards.DatabaseSynchronizationWizard<DataComparisonObject>>();
			child.Register<PgSqlDataComparisonOptionGroup, DataComparisonOptionGroup>();
			child.Register<PgSqlDataSynchronizationOptionGroup, DataSynchronizationOptionGroup>();
		}
	}
}
