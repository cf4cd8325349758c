/*
 * Produces PostgreSQL ALTER TABLE text for unique-key script actions, applied to the table that
 * the key's Parent refers to. Create adds the stored definition, DropScript drops the constraint
 * by its unqualified name, and any other action type raises ArgumentException.
 */
namespace UniqueKeyDdlGenerators
{
    using System;
    using Devart.Common;
    using Devart.SytaTor.DbObjectModels.Controllers;
    using Devart.SytaTor.DbObjectModels.PostgreSql;
    using Devart.Shell;

    // Class for generation of DDL for pg unique key.
    internal class UniqueKeyDdlProvider : Devart.SytaTor.IDdlProvider
	{
        public string GenerateDdl(Devart.SytaTor.IScriptAction action, Devart.Shell.IOptionGroup options, Devart.SytaTor.IServerInformation serverInfo)
        {
            PgSqlUniqueKeyModel model = action.Model as PgSqlUniqueKeyModel;

            switch (action.Type)
            {
                case Devart.SytaTor.ScriptActionType.Create:
                    return GenerateCreateDdl(model, options, serverInfo);
                case Devart.SytaTor.ScriptActionType.DropScript:
                    return GenerateDropDdl(model, options, serverInfo);
            }

            throw new ArgumentException(string.Format("Action type: {0} is not supported for {1}", action.Type, action.Model.Type));
        }

        private string GenerateCreateDdl(PgSqlUniqueKeyModel model, Devart.Shell.IOptionGroup options, Devart.SytaTor.IServerInformation serverInfo)
        {
            // The parent must be a DbObjectModel to supply its full name; otherwise the cast
            // throws InvalidCastException before any text is built.
            Devart.SytaTor.DbObjectModels.DbObjectModel parent = (Devart.SytaTor.DbObjectModels.DbObjectModel)model.Parent.Object;

            // The definition follows ADD exactly as stored, so it has to be a whole
            // table-constraint clause. The verbatim string puts a line break and three spaces
            // before ADD.
            return string.Format(@"ALTER TABLE {0}
   ADD {1}", parent.ModelName.ValidFullName, model.DefinitionText);
        }

        private string GenerateDropDdl(PgSqlUniqueKeyModel model, Devart.Shell.IOptionGroup options, Devart.SytaTor.IServerInformation serverInfo)
        {
            Devart.SytaTor.DbObjectModels.DbObjectModel parent = (Devart.SytaTor.DbObjectModels.DbObjectModel)model.Parent.Object;

            // Only the unqualified ValidName follows DROP CONSTRAINT, since ALTER TABLE already
            // fixes the schema.
            return string.Format(@"ALTER TABLE {0}
  DROP CONSTRAINT {1}", parent.ModelName.ValidFullName, model.ModelName.ValidName);
        }
	}
}
