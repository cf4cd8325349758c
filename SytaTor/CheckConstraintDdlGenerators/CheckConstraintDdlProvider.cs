/*
 * Turns check-constraint script actions into PostgreSQL ALTER TABLE text. GenerateDdl casts the
 * action's model and switches on the action type: Create adds the model's stored definition to its
 * parent table, DropScript drops the constraint from that table by name, and any other action type
 * raises ArgumentException. Both statements find the table through the model's Parent reference.
 */
namespace CheckConstraintDdlGenerators
{
    using System;
    using Devart.Common;
    using Devart.SytaTor.DbObjectModels.Controllers;
    using Devart.SytaTor.DbObjectModels.PostgreSql;
    using Devart.Shell;

    // Class for generation of DDL for pg check constraint.
    internal class CheckConstraintDdlProvider : Devart.SytaTor.IDdlProvider
	{
        public string GenerateDdl(Devart.SytaTor.IScriptAction action, Devart.Shell.IOptionGroup options, Devart.SytaTor.IServerInformation serverInfo)
        {
            PgSqlCheckConstraintModel model = action.Model as PgSqlCheckConstraintModel;

            switch (action.Type)
            {
                case Devart.SytaTor.ScriptActionType.Create:
                    return GenerateCreateDdl(model, options, serverInfo);
                case Devart.SytaTor.ScriptActionType.DropScript:
                    return GenerateDropDdl(model, options, serverInfo);
            }

            throw new ArgumentException(string.Format("Action type: {0} is not supported for {1}", action.Type, action.Model.Type));
        }

        private string GenerateCreateDdl(PgSqlCheckConstraintModel model, Devart.Shell.IOptionGroup options, Devart.SytaTor.IServerInformation serverInfo)
        {
            Devart.SytaTor.DbObjectModels.DbObjectModel parent = (Devart.SytaTor.DbObjectModels.DbObjectModel)model.Parent.Object;

            // DefinitionText follows ADD exactly as stored, so it has to be a clause that ALTER
            // TABLE ... ADD accepts. The verbatim string keeps its line break and three-space
            // indent: for a parent named public.orders the text is ALTER TABLE public.orders, a
            // newline, then '   ADD ' and the definition.
            return string.Format(@"ALTER TABLE {0}
   ADD {1}", parent.ModelName.ValidFullName, model.DefinitionText);
        }

        private string GenerateDropDdl(PgSqlCheckConstraintModel model, Devart.Shell.IOptionGroup options, Devart.SytaTor.IServerInformation serverInfo)
        {
            Devart.SytaTor.DbObjectModels.DbObjectModel parent = (Devart.SytaTor.DbObjectModels.DbObjectModel)model.Parent.Object;

            // Only the unqualified ValidName is used because ALTER TABLE already fixes the schema,
            // giving '  DROP CONSTRAINT chk_qty' on the second line for a constraint named
            // chk_qty.
            return string.Format(@"ALTER TABLE {0}
  DROP CONSTRAINT {1}", parent.ModelName.ValidFullName, model.ModelName.ValidName);
        }
	}
}
