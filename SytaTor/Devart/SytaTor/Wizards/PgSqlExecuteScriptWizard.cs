/*
 * Script execution wizard with ignoreAll preset to true and database selection turned off.
 */
using Devart.SytaTor.Wizards;

namespace Devart.SytaTor.Wizards
{
  public class PgSqlExecuteScriptWizard : ExecuteScriptWizard
  {
    public PgSqlExecuteScriptWizard()
    {
      ignoreAll = true;
    }

    public override bool AllowDatabaseSelection
    {
      get { return false; }
    }
  }
}
