/*
 * Composite format strings for DDL statements, where {0} and {1} are placeholders that callers
 * fill with object names.
 */
namespace Devart.SytaTor.DbObjectModels.Controllers
{
    using Devart.SytaTor.DbObjectModels;
    using Devart.SytaTor.DbObjectModels.PostgreSql;

    
    public static class DdlScriptConstants
    {
        #region constants
        #region alter
        /// <summary>
        /// The embedded CRLF puts the ADD clause on its own indented line under the table name.
        /// </summary>
        public const string AlterTableAdd = @"ALTER TABLE {0}" + "\r\n" + @"   ADD {1}";
        #endregion

        #region drop
        public const string DropConstraint = @"ALTER TABLE {0}" + "\r\n" + @"  DROP CONSTRAINT {1}";
        public const string DropTrigger = @"DROP TRIGGER {0}";
        #endregion

        #region disable

        public const string DisableTrigger = @"ALTER TABLE {0}" + "\r\n" + @"  DISABLE TRIGGER {1}";
        public const string EnableTrigger = @"ALTER TABLE {0}" + "\r\n" + @"  ENABLE TRIGGER {1}";

        #endregion

        #region other
        /// <summary>
        /// When passed as {1} to DisableTrigger or EnableTrigger, PostgreSQL applies the statement
        /// to every trigger on the table.
        /// </summary>
        public const string All = "ALL";
        public const string DropIndex = @"DROP INDEX {0}";
        /// <summary>
        /// {0} is the rule name and {1} the table it is defined on.
        /// </summary>
        public const string DropRule = @"DROP RULE {0} ON {1}";
        #endregion
        #endregion
    }
}
