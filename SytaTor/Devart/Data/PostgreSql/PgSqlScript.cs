/*
 * Splits a script into statements and runs them one by one on the connection. The split is lazy:
 * Statements calls Split on first use and caches the list, and assigning ScriptText or calling
 * Open drops the cache. Split walks the tokenizer's tokens and starts a statement at the first
 * token that is neither whitespace nor a comment. It ends the statement at a semicolon or the end
 * of text and classifies it from its first two words. Execute raises StatementExecute for each
 * statement and runs only those whose status the handlers leave as Execute.
 */
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using JallaRel.Data;

namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// A PostgreSQL script: its text split at the semicolons outside strings, quoted names,
	/// dollar quotes and comments; each statement runs on the connection after StatementExecute.
	/// </summary>
	public class PgSqlScript : Devart.Common.DbScript
	{
		private string scriptText = string.Empty;
		private ArrayList statements;

		public PgSqlScript(string scriptText, PgSqlConnection connection)
		{
			ScriptText = scriptText;
			Connection = connection;
		}

		public override string ScriptText
		{
			get { return scriptText; }
			set
			{
				scriptText = value ?? string.Empty;
				statements = null;
			}
		}

		public override IList Statements
		{
			get
			{
				if (statements == null)
					statements = Split(scriptText);
				return statements;
			}
		}

		public override IDbConnection Connection { get; set; }

		public override event DbStatementExecuteEventHandler StatementExecute;

		public override void Open(TextReader reader)
		{
			ScriptText = reader.ReadToEnd();
		}

		public override void Execute()
		{
			foreach (ISqlStatement statement in Statements)
			{
				DbStatementExecuteEventArgs args = new DbStatementExecuteEventArgs(statement);
				if (StatementExecute != null)
					StatementExecute(this, args);
				// With no handler attached, the status is whatever DbStatementExecuteEventArgs
				// starts with.
				if (args.StatementStatus != SqlStatementStatus.Execute)
					continue;
				// Each statement gets its own command, which is disposed after it runs; the
				// command text excludes the semicolon. A failing statement throws out of the loop,
				// and later statements are not run.
				using (IDbCommand command = Connection.CreateCommand())
				{
					command.CommandText = statement.Text;
					command.ExecuteNonQuery();
				}
			}
		}

		private static ArrayList Split(string text)
		{
			ArrayList result = new ArrayList();
			SqlTokenizer tokenizer = new SqlTokenizer(text, CultureInfo.InvariantCulture, null, TokenizerOptions.ParseComments);
			int start = -1;
			string firstWord = null, secondWord = null;
			while (true)
			{
				SqlToken token = tokenizer.Next();
				bool end = token.Kind == TokenKind.End;
				if (end || token.Code == SqlTokenizer.Semicolon)
				{
					// start stays -1 until a real token is seen, so empty pieces such as ";;", a
					// trailing semicolon or a piece holding only comments add no statement. Text
					// after the last semicolon still becomes a statement at the end token.
					if (start >= 0)
						result.Add(CreateStatement(text, start, token.start, firstWord, secondWord));
					if (end)
						return result;
					start = -1;
					firstWord = secondWord = null;
				}
				else if (token.Kind != TokenKind.Whitespace && token.Kind != TokenKind.Comment)
				{
					if (start < 0)
						start = token.start;
					// Only Word tokens count toward the two classifying words. They are
					// upper-cased so the switch in GetType matches regardless of case.
					if (token.Kind == TokenKind.Word)
					{
						if (firstWord == null)
							firstWord = token.Text.ToUpperInvariant();
						else if (secondWord == null)
							secondWord = token.Text.ToUpperInvariant();
					}
				}
			}
		}

		private static PgSqlStatement CreateStatement(string text, int start, int end, string firstWord, string secondWord)
		{
			int line = 0, lineStart = 0;
			for (int i = 0; i < start; i++)
				if (text[i] == '\n')
				{
					line++;
					lineStart = i + 1;
				}
			// The slice ends where the semicolon token starts, and TrimEnd drops the whitespace
			// before it. Comments between tokens stay in the text.
			return new PgSqlStatement(text.Substring(start, end - start).TrimEnd(), GetType(firstWord, secondWord), start, line, start - lineStart);
		}

		/// <summary>
		/// A statement with no word tokens has a null first word and falls to Unknown. CREATE and
		/// DROP are told apart only for SCHEMA; any other object counts as Alter.
		/// </summary>
		private static SqlStatementType GetType(string firstWord, string secondWord)
		{
			switch (firstWord)
			{
				case "SELECT":
				case "WITH":
				case "VALUES":
				case "SHOW":
				case "EXPLAIN":
				case "FETCH":
				case "TABLE":
					return SqlStatementType.RowResult;
				case "CREATE":
					return secondWord == "SCHEMA" ? SqlStatementType.AddSchema : SqlStatementType.Alter;
				case "DROP":
					return secondWord == "SCHEMA" ? SqlStatementType.DropSchema : SqlStatementType.Alter;
				case "ALTER":
				case "COMMENT":
				case "GRANT":
				case "REVOKE":
					return SqlStatementType.Alter;
				case "DECLARE":
					return SqlStatementType.CursorDeclaration;
				// Statements that change data or the session and return no rows (unless RETURNING
				// asks): they run as they are, and no record count is asked for them.
				case "INSERT":
				case "UPDATE":
				case "DELETE":
				case "MERGE":
				case "TRUNCATE":
				case "COPY":
				case "CALL":
				case "DO":
				case "SET":
				case "RESET":
				case "BEGIN":
				case "START":
				case "COMMIT":
				case "END":
				case "ROLLBACK":
				case "SAVEPOINT":
				case "RELEASE":
				case "LOCK":
				case "LISTEN":
				case "NOTIFY":
				case "UNLISTEN":
				case "VACUUM":
				case "ANALYZE":
				case "DISCARD":
					return SqlStatementType.Volatile;
				default:
					return SqlStatementType.Unknown;
			}
		}
	}
}
