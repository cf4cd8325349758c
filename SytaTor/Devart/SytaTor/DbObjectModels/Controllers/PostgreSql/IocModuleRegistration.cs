/*
 * Binds each PostgreSQL implementation to the interface the container hands out, so a request for
 * a script builder, DML generator, action provider, DDL provider or snapshot serializer gets the
 * PostgreSQL version, and DmlParameters resolves to itself.
 */
using Devart.Shell;
using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjectModels.PostgreSql;
using Devart.SytaTor.DbObjectModels.Controllers;
using Devart.SytaTor.Snapshot.PostgreSql;
using Devart.SytaTor.Snapshot;

namespace Devart.SytaTor.DbObjectModels.Controllers.PostgreSql
{
  /// <summary>
  /// Registers Ioc module.
  /// </summary>
  public class IocModuleRegistration : IIocModuleRegistration
  {
    /// <summary>
    /// Registers the specified builder.
    /// </summary>
    /// <param name="builder">The builder.</param>
    public void Register(IIocContainerBuilder builder)
    {      
      // The script builder is the only binding given a name, "ScriptBuilder", which callers must
      // use to resolve it.
      builder.Register<PgSqlScriptBuilder, IScriptBuilder>("ScriptBuilder");            
      builder.Register<PgSqlDmlGenerator, IDmlGenerator>();
      builder.Register<DmlParameters, DmlParameters>();
      builder.Register<PgSqlActionComposer, IActionProvider>();
      builder.Register<PgSqlDdlProvider, IDdlProvider>();
      builder.Register<PgSnapshotObjectSerializer, ISnapshotObjectSerializer>();
    }
  }
}
