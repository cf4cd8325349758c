/*
 * Binds each provider-level service interface to its PostgreSQL implementation in the IoC
 * container. The database provider, object factory, category provider and wizard factory use
 * RegisterSingletone, and every other binding uses plain Register.
 */
using Devart.SytaTor;
using Devart.SytaTor.UI.Interfaces;
using Devart.SytaTor.UI.Presenters;
using Devart.Shell;

namespace Devart.SytaTor.PostgreSql
{
  public class IocModuleRegistration : IIocModuleRegistration
  {
    public void Register(IIocContainerBuilder builder)
    {
      builder.RegisterSingletone<PgSqlDatabaseProvider, IDatabaseProvider>();
      builder.RegisterSingletone<PgSqlProviderObjectFactory, IDatabaseProviderObjectFactory>();
      builder.Register<PgSqlExecutor, ISqlExecutor>();

      builder.Register<PgSqlDataConnectionSupport, IDataConnectionSupport>();
      builder.Register<PgSqlTypesMap, IProviderTypesMap>();
      builder.Register<DestinationPresenter, IDestinationPresenter>();
      builder.Register<DatabaseComboBoxPresenter, IDatabaseComboBoxPresenter>();
      builder.Register<DatabaseDestinationPresenter, IDatabaseDestinationPresenter>();
      // The grid control is registered as its own type, so it is resolved by its concrete class
      // rather than through an interface.
      builder.Register<Controls.ConnectionsGridControl, Controls.ConnectionsGridControl>();
      builder.RegisterSingletone<PgSqlCategoryProvider, ICategoryProvider>();
      builder.Register<PgSqlCommandParametersEditor, IParametersControl>();
      builder.Register<PgSqlRestore, Restore>();
      builder.RegisterSingletone<PgSqlWizardFactory, IWizardFactory>();
    }
  }
}
