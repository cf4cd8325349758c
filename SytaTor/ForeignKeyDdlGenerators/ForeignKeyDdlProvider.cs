/*
 * Produces PostgreSQL ALTER TABLE text for foreign-key script actions, applied to the table that
 * the key's Parent refers to. Create appends the key's stored definition after ADD, DropScript
 * removes the constraint by its unqualified name, and any other action type raises
 * ArgumentException.
 */
namespace ForeignKeyDdlGenerators
{
    using System;
    using Devart.Common;
    using Devart.SytaTor.DbObjectModels.Controllers;
    using Devart.SytaTor.DbObjectModels.PostgreSql;
    using Devart.Shell;

    // Class for generation of DDL for pg foreign key.
    internal class ForeignKeyDdlProvider : Devart.SytaTor.IDdlProvider
	{
        public string GenerateDdl(Devart.SytaTor.IScriptAction action, Devart.Shell.IOptionGroup options, Devart.SytaTor.IServerInformation serverInfo)
        {
            PgSqlForeignKeyModel model = action.Model as PgSqlForeignKeyModel;

            switch (action.Type)
            {
                case Devart.SytaTor.ScriptActionType.Create:
                    return GenerateCreateDdl(model, options, serverInfo);
                case Devart.SytaTor.ScriptActionType.DropScript:
                    return GenerateDropDdl(model, options, serverInfo);
            }

            throw new ArgumentException(string.Format("Action type: {0} is not supported for {1}", action.Type, action.Model.Type));
        }

        private string GenerateCreateDdl(PgSqlForeignKeyModel model, Devart.Shell.IOptionGroup options, Devart.SytaTor.IServerInformation serverInfo)
        {
            // The parent is the table the key is added to, reached through Parent rather than
            // Target. The cast throws InvalidCastException if that object is not a DbObjectModel.
            Devart.SytaTor.DbObjectModels.DbObjectModel parent = (Devart.SytaTor.DbObjectModels.DbObjectModel)model.Parent.Object;

            return string.Format(@"ALTER TABLE {0}
   ADD {1}", parent.ModelName.ValidFullName, model.DefinitionText);
        }
		
        private string GenerateDropDdl(PgSqlForeignKeyModel model, Devart.Shell.IOptionGroup options, Devart.SytaTor.IServerInformation serverInfo)
        {
            Devart.SytaTor.DbObjectModels.DbObjectModel parent = (Devart.SytaTor.DbObjectModels.DbObjectModel)model.Parent.Object;

            // For a key fk_customer on public.orders this gives ALTER TABLE public.orders, a
            // newline, then '  DROP CONSTRAINT fk_customer'.
            return string.Format(@"ALTER TABLE {0}
  DROP CONSTRAINT {1}", parent.ModelName.ValidFullName, model.ModelName.ValidName);
        }
    }
}
