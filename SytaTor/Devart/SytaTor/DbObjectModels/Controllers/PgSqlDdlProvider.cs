/*
 * Routes DDL generation for PostgreSQL objects by object type. The constructor fills a Hashtable
 * with one generator per supported type. GenerateDdl looks up the generator for the action's model
 * type and passes the action, options and server information to it unchanged. The chosen generator
 * then picks the statement by action type.
 */
namespace Devart.SytaTor.DbObjectModels.Controllers
{
    using System;
    using System.Collections;

    using Devart.Common;
    using Devart.SytaTor.DbObjectModels.Controllers;

    // Provider for pg ddl
    /// <summary>
    /// Provides all needed methods to create ddl for PgSQL objects
    /// </summary>
    public class PgSqlDdlProvider : Devart.SytaTor.IDdlProvider
	{
        /// <summary>
        /// Maps each DbObjectType to an IDdlProvider instance. It is filled once in the constructor
        /// and only read afterwards, so each generator instance serves every call.
        /// </summary>
        private Hashtable _generators;

        /// <summary>
        /// Initializes a new instance of <see cref="PgSqlDdlProvider"/>
        /// </summary>
        public PgSqlDdlProvider()
        {
            // Seven types are registered. Hashtable.Add throws ArgumentException on a duplicate
            // key, so each type can appear only once. The Table entry handles only the
            // all-triggers enable and disable statements.
            _generators = new Hashtable();
            _generators.Add(Devart.SytaTor.DbObjectType.CheckConstraint, new CheckConstraintDdlGenerators.CheckConstraintDdlProvider());
            _generators.Add(Devart.SytaTor.DbObjectType.ForeignKey, new ForeignKeyDdlGenerators.ForeignKeyDdlProvider());
            _generators.Add(Devart.SytaTor.DbObjectType.UniqueKey, new UniqueKeyDdlGenerators.UniqueKeyDdlProvider());
            _generators.Add(Devart.SytaTor.DbObjectType.Index, new IndexDdlGenerators.IndexDdlProvider());
            _generators.Add(Devart.SytaTor.DbObjectType.Trigger, new TriggerDdlGenerators.TriggerDdlProvider());
            _generators.Add(Devart.SytaTor.DbObjectType.Table, new TableDdlGenerators.TableDdlProvider());
            _generators.Add(Devart.SytaTor.DbObjectType.Rule, new RuleDdlGenerators.RuleDdlProvider());
        }

        /// <summary>
        /// Generates DDL
        /// </summary>
        /// <param name="action"><see cref="Devart.SytaTor.IScriptAction"/> object.</param>
        /// <param name="options"><see cref="Devart.Shell.IOptionGroup"/>.</param>
        /// <param name="serverInfo"><see cref="Devart.SytaTor.IServerInformation"/>. Information about server.</param>
        /// <returns>The DDL in a string format.</returns>
        public string GenerateDdl(Devart.SytaTor.IScriptAction action, Devart.Shell.IOptionGroup options, Devart.SytaTor.IServerInformation serverInfo)
        {
            // The lookup uses the model's type, not the action type; the action type is checked
            // later inside the chosen generator.
            Devart.SytaTor.IDdlProvider ddlProvider = GetDdlProvider(action.Model.Type);
            if (ddlProvider == null)
            {
                throw new ArgumentException(string.Format("Ddl generator does not exist for {0}", action.Model.Type));
            }

            return ddlProvider.GenerateDdl(action, options, serverInfo);
        }

        /// <summary>
        /// Returns null for an unregistered type; GenerateDdl turns that null into an
        /// ArgumentException whose message names the type.
        /// </summary>
        private Devart.SytaTor.IDdlProvider GetDdlProvider(Devart.SytaTor.DbObjectType type)
        {
            if (_generators.ContainsKey(type))
            {
                return _generators[type] as Devart.SytaTor.IDdlProvider;
            }

            return null;
        }
	}
}
