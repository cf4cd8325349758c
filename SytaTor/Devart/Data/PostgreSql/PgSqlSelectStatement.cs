/*
 * Reads a simple SELECT in two passes over its non-whitespace tokens. The first pass splits the
 * select list at commas outside parentheses and turns each item into a SelectColumn, either a
 * dotted name with an optional alias or an expression. The second pass walks the FROM list,
 * cutting table references at commas and join words and skipping each ON or USING condition, and
 * turns each reference into a SelectTable. Everything after the FROM list is ignored, and anything
 * the parser cannot take apart throws FormatException.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Devart.Common;

namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// Reads the select list and the FROM tables of a simple SELECT. Names keep their quotes as
	/// written. Text it cannot read (no SELECT, a subquery in FROM) gives a FormatException.
	/// </summary>
	internal sealed class PgSqlSelectStatement
	{
		/// <summary>
		/// Words that close the select list (only at depth zero) or the FROM list. They are matched
		/// against word tokens regardless of case.
		/// </summary>
		private static readonly string[] clauseEnds = { "where", "group", "order", "limit", "offset", "having", "union", "except", "intersect", "window", "for", "fetch" };
		/// <summary>
		/// Any of these cuts off the current table reference. Runs such as LEFT OUTER JOIN leave
		/// empty pieces, which AddTable ignores.
		/// </summary>
		private static readonly string[] joinWords = { "join", "inner", "left", "right", "full", "outer", "cross", "natural", "lateral" };

		private readonly SelectTableCollection tables;
		private readonly SelectColumnCollection columns;

		public PgSqlSelectStatement()
		{
			tables = new SelectTableCollection(this, "from ");
			columns = new SelectColumnCollection(this, "select ", true);
		}

		public SelectTableCollection Tables { get { return tables; } }

		public SelectColumnCollection Columns { get { return columns; } }

		public static PgSqlSelectStatement Parse(string text, ParserBehavior behavior)
		{
			List<SqlToken> tokens = new List<SqlToken>();
			SqlTokenizer tokenizer = new SqlTokenizer(text, TokenizerDefaults.Locale, TokenizerDefaults.Dialect, TokenizerOptions.Default);
			for (SqlToken token = tokenizer.Next(); token.Kind != TokenKind.End; token = tokenizer.Next())
				if (token.Kind != TokenKind.Whitespace)
					tokens.Add(token);
			int pos = 0;
			// SELECT is recognized by its token code, so the text must begin with it; a leading
			// WITH or parenthesis throws.
			if (pos >= tokens.Count || tokens[pos].Code != SqlTokenizer.Select)
				throw new FormatException("Not a SELECT statement.");
			pos++;
			// DISTINCT or ALL right after SELECT is skipped. DISTINCT followed by "(" is DISTINCT
			// ON, which is refused.
			if (pos < tokens.Count && IsWord(tokens[pos], "distinct", "all"))
			{
				pos++;
				if (pos < tokens.Count && tokens[pos].Text == "(" && IsWord(tokens[pos - 1], "distinct"))
					throw new FormatException("DISTINCT ON is not read.");
			}
			PgSqlSelectStatement statement = new PgSqlSelectStatement();
			// Select list: items split at top-level commas, up to FROM.
			List<SqlToken> item = new List<SqlToken>();
			int depth = 0;
			for (; pos < tokens.Count; pos++)
			{
				SqlToken token = tokens[pos];
				// Tracking depth keeps commas and clause words inside parentheses, as in
				// coalesce(a, b), from splitting or ending the list.
				if (depth == 0 && (token.Code == SqlTokenizer.FromCode || token.Code == SqlTokenizer.Semicolon || IsWord(token, clauseEnds)))
					break;
				depth += token.Text == "(" ? 1 : token.Text == ")" ? -1 : 0;
				if (depth == 0 && token.Text == ",")
				{
					statement.AddColumn(item);
					item.Clear();
				}
				else
					item.Add(token);
			}
			// The last item has no trailing comma, so it is added here. An empty select list adds
			// nothing.
			if (item.Count > 0)
				statement.AddColumn(item);
			if (pos < tokens.Count && tokens[pos].Code == SqlTokenizer.FromCode)
			{
				pos++;
				List<SqlToken> table = new List<SqlToken>();
				for (; pos < tokens.Count; pos++)
				{
					SqlToken token = tokens[pos];
					if (token.Code == SqlTokenizer.Semicolon || IsWord(token, clauseEnds))
						break;
					if (token.Text == "(")
						throw new FormatException("Subqueries and functions in FROM are not read.");
					// ON or USING ends the table before it. The loop below then advances pos up
					// to, but not onto, the next join word, clause word or comma at depth zero,
					// and the pos++ of the for loop lands on that token. Example: "a x LEFT JOIN
					// s.b AS y ON x.id = y.id WHERE" gives table a with alias x and s.b with alias
					// y, and stops at WHERE.
					if (IsWord(token, "on", "using"))
					{
						statement.AddTable(table);
						table.Clear();
						// The join condition runs to the next join word or clause end.
						depth = 0;
						while (pos + 1 < tokens.Count && !(depth == 0 && (IsWord(tokens[pos + 1], joinWords) || IsWord(tokens[pos + 1], clauseEnds) || tokens[pos + 1].Text == ",")))
						{
							pos++;
							depth += tokens[pos].Text == "(" ? 1 : tokens[pos].Text == ")" ? -1 : 0;
						}
						continue;
					}
					if (token.Text == "," || IsWord(token, joinWords))
					{
						statement.AddTable(table);
						table.Clear();
						continue;
					}
					table.Add(token);
				}
				// Adds the reference still open when the list ends. If the reference was already
				// added at ON, the list here is empty and AddTable ignores it.
				statement.AddTable(table);
			}
			return statement;
		}

		private static bool IsWord(SqlToken token, params string[] words)
		{
			if (token.Kind != TokenKind.Word)
				return false;
			foreach (string word in words)
				if (string.Equals(token.Text, word, StringComparison.OrdinalIgnoreCase))
					return true;
			return false;
		}

		/// <summary>
		/// Reads a dotted name (a, s.t, "A".b); null when the tokens are not one.
		/// </summary>
		private static List<string> DottedName(List<SqlToken> tokens, int count, bool star)
		{
			List<string> parts = new List<string>();
			for (int i = 0; i < count; i++)
			{
				SqlToken token = tokens[i];
				bool expectName = i % 2 == 0;
				if (expectName && (token.Kind == TokenKind.Word || token.Kind == TokenKind.QuotedIdentifier || (star && token.Text == "*" && i == count - 1)))
					parts.Add(token.Text);
				else if (!expectName && token.Text == ".")
					continue;
				else
					return null;
			}
			return count % 2 == 1 ? parts : null;
		}

		private void AddColumn(List<SqlToken> item)
		{
			if (item.Count == 0)
				return;
			string alias = string.Empty;
			int count = item.Count;
			// An alias is either the token after AS or a trailing word or quoted identifier not
			// preceded by a dot. So "t.c c2" has alias c2, while "t.c" has none.
			if (count >= 2 && IsWord(item[count - 2], "as"))
			{
				alias = item[count - 1].Text;
				count -= 2;
			}
			else if (count >= 2 && (item[count - 1].Kind == TokenKind.Word || item[count - 1].Kind == TokenKind.QuotedIdentifier) && item[count - 2].Text != ".")
			{
				alias = item[count - 1].Text;
				count--;
			}
			List<string> name = DottedName(item, count, true);
			// Up to three parts read as schema.table.column. With two parts the schema is null,
			// and with one the table is empty as well.
			if (name != null && name.Count <= 3)
			{
				string column = name[name.Count - 1];
				string table = name.Count > 1 ? name[name.Count - 2] : string.Empty;
				string schema = name.Count > 2 ? name[0] : null;
				columns.Add(new SelectColumn(column, schema, table, null, alias, null, 0, 0));
				return;
			}
			// Anything that is not a short dotted name is kept as an expression made of its tokens
			// joined by single spaces, so count(*) becomes "count ( * )". Without an alias the
			// column is named "?column?".
			StringBuilder expression = new StringBuilder();
			for (int i = 0; i < count; i++)
				expression.Append(item[i].Text).Append(' ');
			columns.Add(new SelectColumn(alias.Length > 0 ? alias : "?column?", null, string.Empty, null, alias, expression.ToString().Trim(), 0, 0));
		}

		private void AddTable(List<SqlToken> item)
		{
			if (item.Count == 0)
				return;
			string alias = null;
			int count = item.Count;
			// Unlike columns, any last token not preceded by a dot is taken as the alias, so "a x"
			// is table a with alias x.
			if (count >= 2 && IsWord(item[count - 2], "as"))
			{
				alias = item[count - 1].Text;
				count -= 2;
			}
			else if (count >= 2 && item[count - 2].Text != ".")
			{
				alias = item[count - 1].Text;
				count--;
			}
			// A leading ONLY is removed from the tokens before the name is read.
			if (count >= 1 && IsWord(item[0], "only"))
			{
				item = item.GetRange(1, item.Count - 1);
				count--;
			}
			List<string> name = DottedName(item, count, false);
			// More than three parts, or tokens that do not form a dotted name, make the whole
			// parse fail.
			if (name == null || name.Count > 3)
				throw new FormatException("Unreadable table name.");
			// The part before the table name, or null, goes first. A third, leading part is stored
			// as Database.
			SelectTable table = new SelectTable(name.Count > 1 ? name[name.Count - 2] : null, name[name.Count - 1], alias);
			if (name.Count > 2)
				table.Database = name[0];
			tables.Add(table);
		}
	}
}
