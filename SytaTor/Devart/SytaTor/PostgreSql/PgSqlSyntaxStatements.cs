namespace Devart.SytaTor.PostgreSql
{
    /// <summary>
    /// Represents the data required for the syntax statements.
    /// </summary>
    public class PgSqlSyntaxStatements
    {
        /// <summary>
        /// Represents the tab symbol.
        /// </summary>
        public const string Tab = "\t";

        /// <summary>
        /// Represents the comma.
        /// </summary>
        public const string Comma = ",";

        /// <summary>
        /// Represents the single quote symbol.
        /// </summary>
        public const string QuoteChar = "'";

        /// <summary>
        /// Represents the space symbol.
        /// </summary>
        public const string Space = " ";

        /// <summary>
        /// Represents the AS keyword.
        /// </summary>
        public const string As = "AS";

        /// <summary>
        /// Represents the end semicolon.
        /// </summary>
        public const string EndSemicolon = ";";

        /// <summary>
        /// Represents the relation ON keyword.
        /// </summary>
        public const string On = "ON";

        /// <summary>
        /// Represents the OFF keyword.
        /// </summary>
        public const string Off = "OFF";

        /// <summary>
        ///  Represents the new line string.
        /// </summary>
        public const string NewLine = "\r\n";

        /// <summary>
        /// Represents the new line string with empty string.
        /// </summary>
        public const string NewLines = "\r\n\r\n";

        /// <summary>
        /// Represents the empty string into two single quotes.
        /// </summary>
        public const string EmptySingleQuotes = "\'\'";

        /// <summary>
        /// Represents the array sign.
        /// </summary>
        public const string ArraySign = "[]";

        /// <summary>
        /// Represents the "WITH" keyword.
        /// </summary>
        public const string With = "WITH";

        /// <summary>
        /// Represents the ENABLE keyword.
        /// </summary>
        public const string Enable = "ENABLE";

        /// <summary>
        /// Represents the DISABLE keyword.
        /// </summary>
        public const string Disable = "DISABLE";

        /// <summary>
        /// Represents the "EXEC" keyword.
        /// </summary>        
        public const string Exec = "EXEC";

        /// <summary>
        /// Represents the "EXEC {0}" string.
        /// </summary>        
        public const string ExecFormat = Exec + " {0}";
    }
}
