/*
 * Produces PostgreSQL statements that switch all of a table's triggers on or off at once. These
 * are the only table actions handled here; any other action type, including Create and DropScript,
 * raises ArgumentException.
 */
namespace TableDdlGenerators
{
    using System;
    using Devart.Common;
    using Devart.SytaTor.DbObjectModels.Controllers;
    using Devart.SytaTor.DbObjectModels.PostgreSql;
    using Devart.Shell;

    // Class for generation of DDL for pg table.
    internal class TableDdlProvider : Devart.SytaTor.IDdlProvider
	{
        public string GenerateDdl(Devart.SytaTor.IScriptAction action, Devart.Shell.IOptionGroup options, Devart.SytaTor.IServerInformation serverInfo)
        {
            PgSqlTableModel model = action.Model as PgSqlTableModel;

            switch (action.Type)
            {
                case Devart.SytaTor.ScriptActionType.EnableAllTriggers:
                    return GenerateEnableTriggersDdl(model, options, serverInfo);
                case Devart.SytaTor.ScriptActionType.DisableAllTriggers:
                    return GenerateDisableTriggersDdl(model, options, serverInfo);
            }

            throw new ArgumentException(string.Format("Action type: {0} is not supported for {1}", action.Type, action.Model.Type));
        }

        private string GenerateEnableTriggersDdl(PgSqlTableModel model, Devart.Shell.IOptionGroup options, Devart.SytaTor.IServerInformation serverInfo)
        {
            // ALL is passed as a format argument. For a table public.orders this gives ALTER TABLE
            // public.orders, a newline, then '  ENABLE TRIGGER ALL'. In PostgreSQL, ALL also
            // covers internally generated constraint triggers.
            return string.Format(@"ALTER TABLE {0}
  ENABLE TRIGGER {1}", model.ModelName.ValidFullName, "ALL");
        }

        private string GenerateDisableTriggersDdl(PgSqlTableModel model, Devart.Shell.IOptionGroup options, Devart.SytaTor.IServerInformation serverInfo)
        {
            // Same layout as the enable statement, with DISABLE in place of ENABLE.
            return string.Format(@"ALTER TABLE {0}
  DISABLE TRIGGER {1}", model.ModelName.ValidFullName, "ALL");
        }
	}
}
