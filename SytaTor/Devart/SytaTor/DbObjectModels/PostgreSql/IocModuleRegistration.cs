using Devart.Shell;

namespace Devart.SytaTor.DbObjectModels.PostgreSql
{
    /// <summary>
    /// Represents the registration of modules in IoC.
    /// </summary>
    public class IocModuleRegistration : IIocModuleRegistration
    {
        /// <summary>
        /// Registers modules in IoC builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Register(IIocContainerBuilder builder)
        {
            // Each registration maps a PostgreSQL model onto the shared interface, so resolving
            // that interface yields the PostgreSQL implementation.
            builder.Register<PgSqlTableModel, ITableModel>();
            builder.Register<PgSqlColumnModel, IColumnModel>();
            builder.Register<PgSqlIndexModel, IIndexModel>();
            builder.Register<PgSqlDataTypeModel, IDataTypeModel>();
            builder.Register<DbObjectUIDGenerator, IDbObjectUIDGenerator>();
            // The data type helper is registered once and shared, unlike the models above.
            builder.RegisterSingletone<PgSqlDataTypeHelper, IDataTypeHelper>();
        }
    }
}
