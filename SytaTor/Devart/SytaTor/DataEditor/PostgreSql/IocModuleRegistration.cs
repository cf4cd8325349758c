/*
 * Registers the PostgreSQL table adapter with the container under two services, the base table
 * adapter and the repository item factory.
 */
using Devart.SytaTor;
using Devart.SytaTor.DataEditor;
using Devart.Shell;
using PgSqlDataEditorAdapters;

namespace Devart.SytaTor.DataEditor.PostgreSql
{
  public class IocModuleRegistration : IIocModuleRegistration
  {
    public void Register(IIocContainerBuilder builder)
    {
      builder.Register<PgSqlDataEditorTableAdapter, DataEditorTableAdapter>();
      builder.Register<PgSqlDataEditorTableAdapter, IRepositoryItemFactory>();
    }
  }
}
