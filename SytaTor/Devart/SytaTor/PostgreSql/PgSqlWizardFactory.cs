/*
 * Creates wizards for PostgreSQL: the script-execution wizard gets a PostgreSQL database caption,
 * and every other wizard type comes from the base factory.
 */
using Devart.SytaTor.Wizards;
using Devart.Shell;

namespace Devart.SytaTor.PostgreSql
{
  internal class PgSqlWizardFactory : WizardFactory
  {
    public PgSqlWizardFactory(IIocContainer container) : base(container)
    {
    }

    public override IWizard CreateWizard(string wizardType)
    {
      if (wizardType == "ExecuteScriptWizard")
        return new PgSqlExecuteScriptWizard() {DatabaseCaption = PgSqlSR.DataConnectionEditor_DatabaseCaption};
      return base.CreateWizard(wizardType);
    }
  }
}
