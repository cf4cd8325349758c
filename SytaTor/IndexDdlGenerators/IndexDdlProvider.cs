/*
 * Produces PostgreSQL DDL for index script actions. Create returns the index's stored definition
 * unchanged, DropScript builds a DROP INDEX statement, and any other action type raises
 * ArgumentException.
 */
namespace IndexDdlGenerators
{
    using System;
    using Devart.Common;
    using Devart.SytaTor.DbObjectModels.Controllers;
    using Devart.SytaTor.DbObjectModels.PostgreSql;
    using Devart.Shell;
    
    // Class for generation of DDL for pg index.
    internal class IndexDdlProvider : Devart.SytaTor.IDdlProvider
	{
        public string GenerateDdl(Devart.SytaTor.IScriptAction action, Devart.Shell.IOptionGroup options, Devart.SytaTor.IServerInformation serverInfo)
        {
            PgSqlIndexModel model = action.Model as PgSqlIndexModel;

            switch (action.Type)
            {
                case Devart.SytaTor.ScriptActionType.Create:
                    return GenerateCreateDdl(model, options, serverInfo);
                case Devart.SytaTor.ScriptActionType.DropScript:
                    return GenerateDropDdl(model, options, serverInfo);
            }

            throw new ArgumentException(string.Format("Action type: {0} is not supported for {1}", action.Type, action.Model.Type));
        }

        private string GenerateCreateDdl(PgSqlIndexModel model, Devart.Shell.IOptionGroup options, Devart.SytaTor.IServerInformation serverInfo)
        {
            // There is no ALTER TABLE wrapper here. The definition text is emitted as the whole
            // statement, so it has to be a complete CREATE INDEX.
            return model.DefinitionText;
        }

        private string GenerateDropDdl(PgSqlIndexModel model, Devart.Shell.IOptionGroup options, Devart.SytaTor.IServerInformation serverInfo)
        {
            Devart.SytaTor.DbObjectModels.DbObjectModel parent = (Devart.SytaTor.DbObjectModels.DbObjectModel)model.Parent.Object;

            // Uses the full name because PostgreSQL index names belong to a schema and DROP INDEX
            // takes no table clause. For example, public.ix_orders_date yields DROP INDEX
            // public.ix_orders_date.
            return string.Format("DROP INDEX {0}", model.ModelName.ValidFullName);
        }
	}
}
