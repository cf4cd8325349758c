/*
 * Produces PostgreSQL DDL for trigger script actions. Create returns the stored definition
 * unchanged and DropScript drops the trigger from its target relation. EnableTrigger and
 * DisableTrigger issue ALTER TABLE on the target to switch that single trigger, and any other
 * action type raises ArgumentException. Every statement except Create finds the table through
 * Target, not Parent.
 */
namespace TriggerDdlGenerators
{
    using System;
    using Devart.Common;
    using Devart.SytaTor.DbObjectModels.Controllers;
    using Devart.SytaTor.DbObjectModels.PostgreSql;
    using Devart.Shell;

    // Class for generation of DDL for pg trigger.
    internal class TriggerDdlProvider : Devart.SytaTor.IDdlProvider
	{
        public string GenerateDdl(Devart.SytaTor.IScriptAction action, Devart.Shell.IOptionGroup options, Devart.SytaTor.IServerInformation serverInfo)
        {
            PgSqlTriggerModel model = action.Model as PgSqlTriggerModel;

            switch (action.Type)
            {
                case Devart.SytaTor.ScriptActionType.Create:
                    return GenerateCreateDdl(model, options, serverInfo);
                case Devart.SytaTor.ScriptActionType.DropScript:
                    return GenerateDropDdl(model, options, serverInfo);
                case Devart.SytaTor.ScriptActionType.EnableTrigger:
                    return GenerateEnableDdl(model, options, serverInfo);
                case Devart.SytaTor.ScriptActionType.DisableTrigger:
                    return GenerateDisableDdl(model, options, serverInfo);
            }

            throw new ArgumentException(string.Format("Action type: {0} is not supported for {1}", action.Type, action.Model.Type));
        }

        private string GenerateCreateDdl(PgSqlTriggerModel model, Devart.Shell.IOptionGroup options, Devart.SytaTor.IServerInformation serverInfo)
        {
            // The definition is emitted exactly as stored, with any trailing semicolon kept,
            // unlike the rule generator, which trims it.
            return model.DefinitionText;
        }

        private string GenerateDropDdl(PgSqlTriggerModel model, Devart.Shell.IOptionGroup options, Devart.SytaTor.IServerInformation serverInfo)
        {
            // A trigger name is unique only per table, so DROP TRIGGER names the trigger's table or view.
            return string.Format("DROP TRIGGER {0} ON {1}", model.ModelName.ValidName, model.Target.Object.ModelName.ValidFullName);
        }

        private string GenerateEnableDdl(PgSqlTriggerModel model, Devart.Shell.IOptionGroup options, Devart.SytaTor.IServerInformation serverInfo)
        {
            // Enabling is done through the trigger's table, its target (its parent is the schema).
            Devart.SytaTor.DbObjectModels.DbObjectModel parent = (Devart.SytaTor.DbObjectModels.DbObjectModel)model.Target.Object;

            // For trigger trg_audit on public.orders this yields ALTER TABLE public.orders, a
            // newline, then '  ENABLE TRIGGER trg_audit'. The unqualified ValidName is used
            // because the table already fixes the schema.
            return string.Format(@"ALTER TABLE {0}
  ENABLE TRIGGER {1}", parent.ModelName.ValidFullName, model.ModelName.ValidName);
        }

        private string GenerateDisableDdl(PgSqlTriggerModel model, Devart.Shell.IOptionGroup options, Devart.SytaTor.IServerInformation serverInfo)
        {
            // Mirrors the enable statement with the same Target and name, so a disable followed by
            // an enable addresses the same trigger on the same table.
            Devart.SytaTor.DbObjectModels.DbObjectModel parent = (Devart.SytaTor.DbObjectModels.DbObjectModel)model.Target.Object;

            return string.Format(@"ALTER TABLE {0}
  DISABLE TRIGGER {1}", parent.ModelName.ValidFullName, model.ModelName.ValidName);
        }
	}
}
