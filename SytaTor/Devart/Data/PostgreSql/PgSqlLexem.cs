namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// The symbols and keywords a Lexer knows in PostgreSQL text; a keyword token's id is its
	/// index in keywords.
	/// </summary>
	public static class PgSqlLexem
	{
		public static readonly string[] symbols =
		{
			";", ",", ".", "(", ")", "[", "]", "=", "<", ">", "+", "-", "*", "/", "%", "^", ":", "::", "|", "&", "!", "~", "@", "#", "?"
		};

		public static readonly string[] keywords =
		{
			"SELECT", "INSERT", "UPDATE", "DELETE", "FROM", "WHERE", "INTO", "VALUES", "SET", "CREATE", "ALTER", "DROP",
			"TABLE", "VIEW", "FUNCTION", "PROCEDURE", "TRIGGER", "INDEX", "SCHEMA", "DATABASE", "BEGIN", "COMMIT",
			"ROLLBACK", "START", "TRANSACTION", "END", "DECLARE", "FETCH", "CLOSE", "MOVE", "DESCRIBE", "OPEN", "CALL",
			"EXECUTE", "PREPARE", "DEALLOCATE", "LISTEN", "NOTIFY", "UNLISTEN", "COPY", "GRANT", "REVOKE", "TRUNCATE",
			"VACUUM", "ANALYZE", "EXPLAIN", "SHOW", "RESET", "WITH", "AS", "ON", "AND", "OR", "NOT", "NULL", "IS", "IN",
			"USE", "DO", "LANGUAGE", "RETURNS", "REPLACE", "CONNECT"
		};

		public const int PGTSS_DESCRIBE = 30;

		public const int PGTSS_OPEN = 31;
	}
}
