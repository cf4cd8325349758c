/*
 * Holds one statement cut from a script: its text without the ending semicolon, its kind, its
 * character offset in the script, and its zero-based line and position within that line as counted
 * by the splitter.
 */
using JallaRel.Data;

namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// A statement of a PgSqlScript.
	/// </summary>
	public class PgSqlStatement : ISqlStatement
	{
		public PgSqlStatement(string text, SqlStatementType type, int offset, int lineNumber, int linePosition)
		{
			Text = text;
			StatementType = type;
			Offset = offset;
			LineNumber = lineNumber;
			LinePosition = linePosition;
		}

		public string Text { get; private set; }

		public SqlStatementType StatementType { get; private set; }

		public int Offset { get; private set; }

		public int LineNumber { get; private set; }

		public int LinePosition { get; private set; }

		public override string ToString()
		{
			return Text;
		}
	}
}
