/*
 * Produces PostgreSQL DDL for rule script actions. Create returns the rule's stored definition
 * without trailing semicolons, DropScript builds DROP RULE on the rule's target relation, and any
 * other action type raises ArgumentException.
 */
namespace RuleDdlGenerators
{
    using System;
    using Devart.Common;
    using Devart.SytaTor.DbObjectModels.Controllers;
    using Devart.SytaTor.DbObjectModels.PostgreSql;
    using Devart.Shell;

    // Class for generation of DDL for pg rule.
    internal class RuleDdlProvider : Devart.SytaTor.IDdlProvider
	{
        public string GenerateDdl(Devart.SytaTor.IScriptAction action, Devart.Shell.IOptionGroup options, Devart.SytaTor.IServerInformation serverInfo)
        {
            PgSqlRuleModel model = action.Model as PgSqlRuleModel;

            switch (action.Type)
            {
                case Devart.SytaTor.ScriptActionType.Create:
                    return GenerateCreateDdl(model, options, serverInfo);
                case Devart.SytaTor.ScriptActionType.DropScript:
                    return GenerateDropDdl(model, options, serverInfo);
            }

            throw new ArgumentException(string.Format("Action type: {0} is not supported for {1}", action.Type, action.Model.Type));
        }

        private string GenerateCreateDdl(PgSqlRuleModel model, Devart.Shell.IOptionGroup options, Devart.SytaTor.IServerInformation serverInfo)
        {
            // TrimEnd strips every trailing semicolon, so a definition ending in 'DO NOTHING;;'
            // comes out ending in 'DO NOTHING'. Text without a trailing semicolon is returned as
            // is.
            if (model.DefinitionText.EndsWith(";"))
            {
                return model.DefinitionText.TrimEnd(';');
            }
            else
            {
                return model.DefinitionText;
            }
        }

        private string GenerateDropDdl(PgSqlRuleModel model, Devart.Shell.IOptionGroup options, Devart.SytaTor.IServerInformation serverInfo)
        {
            // Rule names are unique only per relation, so the statement names the Target's full
            // name after ON, while the rule itself gets its unqualified ValidName.
            return string.Format("DROP RULE {0} ON {1}", model.ModelName.ValidName, model.Target.Object.ModelName.ValidFullName);
        }
	}
}
