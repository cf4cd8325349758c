/*
 * Identifies the PostgreSQL provider to the base class by provider id, module GUID and display
 * name.
 */
using System.Windows.Forms;
using Devart.SytaTor;

namespace Devart.SytaTor.PostgreSql
{
  internal class PgSqlDatabaseProvider : DatabaseProvider
  {
    public PgSqlDatabaseProvider()
      : base(Constants.PgSqlProviderId, Modules.PgSqlProviderGuid, "PostgreSql")
    {
    }
  }
}
