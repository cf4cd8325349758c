/*
 * Runs PostgreSQL scripts for the shared SQL executor and adds the provider-specific handling of
 * parameters, cancellation, server notices and error placement. CollectParameters splits the
 * script into statements, gathers parameters from each statement that IsCallStatement accepts and
 * merges them by name. TuneParameters later either strips a statement's parameters or refills them
 * from the supplied set. IsCallStatement drives both decisions and rejects any text that holds a
 * DESCRIBE or OPEN token. Errors are placed by searching the script for the name that the server's
 * message quotes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime;
using System.Runtime.CompilerServices;
using Devart.Common;
using Devart.Data.PostgreSql;
using Devart.SytaTor.Data;
using JallaRel.Data;

namespace Devart.SytaTor.PostgreSql
{
    public class PgSqlExecutor : SqlExecutor
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PgSqlExecutor() 
            : base() 
        {
        paramCommand = new PgSqlCommand(); 
            StatementInfo.DistinctDmlStatus = false;
        }

        /// <summary>
        /// Returns the same provider id that PgSqlDocumentFactory passes to its base.
        /// </summary>
        protected override Guid EditorFactoryId
        {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return Constants.PgSqlProviderId; }
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void CollectParameters(IDbCommandExtension command, ArrayList previousParams)
		{
			// For each parameter name, commonParams keeps the first parameter object seen in any
			// accepted statement.
			var commonParams = new List<PgSqlParameter>();

			// Assigning ScriptText makes Script.Statements reflect the whole command, and the loop
			// below overwrites command.CommandText one statement at a time, which is why the full
			// text is restored at the end.
			Script.ScriptText = command.CommandText;
			var parameterCol = new ArrayList();

			foreach (ISqlStatement statement in Script.Statements)
			{
				if (!IsCallStatement(statement.Text))
					continue;

				command.CommandText = statement.Text;

				base.CollectParameters(command, previousParams);

				parameterCol.AddRange(autoParameters);

				foreach (PgSqlParameter parameter in command.Parameters)
				{
					// Names are compared ordinally, so :A and :a stay separate entries.
					if (commonParams.Where(p => String.Equals(p.ParameterName, parameter.ParameterName, StringComparison.Ordinal)).FirstOrDefault() != null)
						continue;
					commonParams.Add(parameter);
				}
			}
			autoParameters.Clear();
			// Distinct drops entries that are equal under Equals, such as one parameter object
			// gathered from two statements.
			autoParameters.AddRange(parameterCol.ToArray().Distinct().ToList());

			// Example: for "select :a; select :a, :b" the command ends with a (taken from the
			// first statement) and b. With a single statement that yields parameters, the list
			// that the base call left on the command is kept. With no parameters at all, the list
			// is cleared.
			if (Script.Statements.Count > 1 || commonParams.Count == 0)
			{
				command.Parameters.Clear();
				for (int i = 0; i < commonParams.Count; i++)
					command.Parameters.Add(commonParams[i]);
			}

            command.CommandText = Script.ScriptText;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void TuneParameters(IDataParameterCollection parameters)
        {
            // These checks read the executor's own statementInfo and command fields, not the
            // parameters argument. Try/catch blocks, cursor declarations, ALTER statements and any
            // text with DESCRIBE or OPEN run with no parameters and with UnpreparedExecute and
            // ParameterCheck both off.
            if ((statementInfo.SqlStatement.StatementType == SqlStatementType.TryCatch) ||
                (statementInfo.SqlStatement.StatementType == SqlStatementType.CursorDeclaration) ||
                (statementInfo.SqlStatement.StatementType == SqlStatementType.Alter) ||
                !IsCallStatement(command.CommandText))
            {
                command.Parameters.Clear();
                ((PgSqlCommand)command).UnpreparedExecute = false;

                ((PgSqlCommand)command).ParameterCheck = false;
                return;
            }

            // After CreateParameters, each supplied parameter whose name IndexOf finds in the
            // command's list replaces that entry with its Clone(), and supplied names the command
            // lacks are skipped. UnpreparedExecute is then on only when the command has at least
            // one parameter left.
            command.CreateParameters();
            for (int i = 0; i < parameters.Count; i++)
            {
                int index = command.Parameters.IndexOf(((IDbDataParameter)parameters[i]).ParameterName);
                if (index > -1)
                    command.Parameters[index] = (IDbDataParameter)((ICloneable)parameters[i]).Clone();
            }
            ((PgSqlCommand)command).UnpreparedExecute = command.Parameters.Count > 0;
            ((PgSqlCommand)command).ParameterCheck = false;
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void DoCancel()
        {
            // The running statement is cancelled first (the server ends it at once), then the open
            // transaction is rolled back, so the work done so far is undone; the rollback waits
            // for the connection the statement frees.
            command.Cancel();
            // Rollback is attempted only when the connection support reports an open connection
            // and the command has a connection, which is cast to PgSqlConnection.
            if (ConnectionSupport.IsOpen && command.Connection != null)
                ((PgSqlConnection)command.Connection).Rollback();
            base.DoCancel();
        }

		/// <summary>
		/// The server's notices (RAISE NOTICE, warnings) on the connection a statement runs on go to
		/// the Output and the Error List as warnings of that statement.
		/// </summary>
		protected override IDataReader ExecuteReader(IDbCommandExtension statementCommand, bool simpleQuery)
		{
			// Only a PgSqlConnection gets the handler. The finally block detaches it whether the
			// base call returns or throws, so repeated runs don't stack handlers, and notices that
			// arrive after the reader is returned do not reach it.
			PgSqlConnection connection = statementCommand.Connection as PgSqlConnection;
			if (connection != null)
				connection.InfoMessage += OnInfoMessage;
			try
			{
				return base.ExecuteReader(statementCommand, simpleQuery);
			}
			finally
			{
				if (connection != null)
					connection.InfoMessage -= OnInfoMessage;
			}
		}

		void OnInfoMessage(object sender, PgSqlInfoMessageEventArgs e)
		{
			// Both flags are set even when e.Errors is empty, and each error in the collection
			// writes one output line. The Warning category stays in infoMessageType, which
			// ProcessErrorParsing passes to AddError.
			hasInfoMessage = true;
			infoMessageType = Devart.Shell.ErrorCategory.Warning;
			foreach (PgSqlError error in e.Errors)
				OutputInfoMessage(error.Message);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override Lexer GetLexer(string text)
        {
            // IgnoreCase makes keyword matching case-insensitive, so IsCallStatement gets the same
            // token id for describe and DESCRIBE.
            return new Lexer(text, PgSqlLexem.symbols, PgSqlLexem.keywords, LexerBehavior.IgnoreCase | LexerBehavior.TSql);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void SetupParameterSettings(IDataParameter parameter, IDataParameter cacheParameter)
        {
            // Nothing is copied unless both parameters exist. The casts throw InvalidCastException
            // for objects that are not PgSqlParameter.
            if (parameter == null || cacheParameter == null)
                return;

            PgSqlParameter pgparameter = (PgSqlParameter)(object)parameter;
            PgSqlParameter cachePParameter = (PgSqlParameter)(object)cacheParameter;
            pgparameter.PgSqlType = cachePParameter.PgSqlType;
            pgparameter.Size = cachePParameter.Size;
            parameter.Value = cacheParameter.Value;
        }

        /// <summary>
        /// The server's error is placed where the name it quotes stands in the script, found by
        /// GetErrorPosition; where that lies before the failing statement (or nothing is found),
        /// at the statement's start as the base does.
        /// </summary>
        protected override IList ProcessErrorParsing(StatementInfo statementInfo, string exceptionMessage, Exception e)
        {
            int line, column, width;
            GetErrorPosition((DbScript)Script, exceptionMessage, out line, out column, out width, false);
            ISqlStatement statement = statementInfo.SqlStatement;
            if (statement == null || line < statement.LineNumber + 1 || line == statement.LineNumber + 1 && column < statement.LinePosition + 1)
                return base.ProcessErrorParsing(statementInfo, exceptionMessage, e);
            // A fragment's positions are moved to its place in the editor.
            if (line == 1)
                column += statementInfo.ScriptPosition.X;
            line += statementInfo.ScriptPosition.Y;
            Devart.Shell.IError error = AddError(infoMessageType, exceptionMessage, Moniker, line, column, ErrorProvider, ConnectionSupport);
            // AddError may return null, and that gives an empty list rather than a list holding
            // null.
            return error == null ? new ArrayList() : new ArrayList { error };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void GetErrorPosition(DbScript script, string errorMessage, out int errorLine, out int errorPosition,
                                       out int errorWidth, bool isDbException)
        {
            // GetQueryErrorCoords reads line as an input, so starting it at 0 makes the search
            // begin on the script's first line.
            errorLine = errorPosition = errorWidth = 0;
            StatementInfo si = new StatementInfo
                                   {
                                       StatementText = script.ScriptText,
                                       SqlStatement = (ISqlStatement)script.Statements[0]
                                   };
            GetQueryErrorCoords(script.ScriptText, errorMessage, ref errorLine, ref errorPosition, ref errorWidth);
            ErrorLineCorrection(ref errorLine, ref errorPosition, si, isDbException);
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void GetQueryErrorCoords(string text, string errorMessage, ref int line, ref int pos,
                                                ref int width)
        {
            string errName = string.Empty;

            // Single quotes are tried first, then double quotes; the name is everything between
            // the first and last occurrence. For `column "foo" does not exist` it is foo. For `'a'
            // or 'b'` it is a' or 'b. A quote character that occurs only once is passed over.
            string sep = "'\"";
            int first;
            for (int i = 0; i < sep.Length; i++)
            {
                first = errorMessage.IndexOf(sep[i]);
                int last = -1;
                if (first >= 0)
                {
                    last = errorMessage.LastIndexOf(sep[i]);
                    if (first < last)
                    {
                        first++;
                        errName = errorMessage.Substring(first, last - first);
                        break;
                    }
                }
            }

            int cnt = 0;

            int variableStartPos = -1;
            // TextFromLine counts lines from 1, hence line + 1. The first pass scans just that
            // line.
            Lexer lexer = new Lexer(TextFromLine(text, line + 1), PgSqlLexem.symbols, PgSqlLexem.keywords,
                                    LexerBehavior.IgnoreCase | LexerBehavior.TSql);
            while (lexer.GetNextToken().Type != TokenType.EOF)
            {
                if (variableStartPos < 0)
                    variableStartPos = lexer.Current.StartPosition;

                // One match sets pos to the token's start and leaves width at 0. A second match
                // instead sets pos to the line's first token and widens the mark to the rest of
                // the line.
                if (string.Compare(lexer.Current.ToString(), errName, StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    pos = lexer.Current.StartPosition;

                    cnt++;
                    if (cnt > 1)
                    {
                        pos = variableStartPos < 0 ? 0 : variableStartPos;
                        width = lexer.Text.Length - pos;
                        break;
                    }
                }
            }
            // Any match on the scanned line ends the search with line unchanged.
            if (cnt > 0)
                return;

            lexer.Text = text;
            // If the name is not found, the first token of the whole text is the fallback target.
            first = lexer.GetNextToken().StartPosition;
            width = 0;
            if (!string.IsNullOrEmpty(errName))
            {
                int start = first;
                int foundPos = -1;
                cnt = 0;

                for (; start < text.Length - 1; start++)
                {
                    start = text.IndexOf(errName, start, StringComparison.Ordinal);
                    if (start < 0)
                        break;

                    bool ok = true;
                    // These checks keep only whole-word occurrences, so foo inside foobar is
                    // skipped.
                    if (start > 1 && char.IsLetterOrDigit(text[start - 1]))
                        ok = false;

                    int end = start + errName.Length - 1;
                    if (ok && end < text.Length - 2 && char.IsLetterOrDigit(text[end + 1]))
                        ok = false;

                    if (ok)
                    {
                        if (cnt == 0)
                            foundPos = start;
                        cnt++;
                    }

                    // A second occurrence stretches the width from the first occurrence to the end
                    // of the text and stops the search.
                    if (cnt > 1)
                    {
                        width = lexer.Text.Length - foundPos;
                        break;
                    }
                }
                if (foundPos >= 0)
                    first = foundPos;
                if (first >= 0)
                {
                    int lcount = 0, linePos = 0;
                    // Converts the offset into a line and column. Example: for "select 1;\nselect
                    // foo from t;" and foo at offset 17, one newline precedes it, giving lcount 1
                    // and linePos 7.
                    for (int i = 0; i < first; i++)
                    {
                        if (text[i] == '\n')
                        {
                            lcount++;
                            linePos = 0;
                        }
                        else
                        {
                            linePos++;
                        }
                    }
                    // If the target lies before the starting line, line and pos stay as they were.
                    if (lcount >= line)
                    {
                        string[] splittedConsole = text.Split('\n');
                        line = lcount;
                        // With zero or several occurrences, pos moves to the end of the line's
                        // leading whitespace and width covers the rest of the line. With exactly
                        // one occurrence, pos is its column.
                        if (cnt != 1)
                        {
                            int tabs;
                            for (tabs = 0; tabs < linePos; tabs++)
                            {
                                if (!char.IsWhiteSpace(splittedConsole[line][tabs]))
                                    break;
                            }

                            linePos = tabs;
                            width = splittedConsole[line].Length - tabs;
                        }
                        pos = linePos;
                    }
                }
            }
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string TextFromLine(string text, int line)
        {
            int line_start = -1;
            for (int i = 1; i < line; i++)
            {
                line_start = text.IndexOf('\n', line_start + 1);
            }
            if (line_start < text.Length - 1)
                line_start++;
            int line_end = line_start < text.Length ? text.IndexOf('\n', line_start) : text.Length - 1;
            if (line_end < 0)
                line_end = text.Length - 1;
            return text.Substring(line_start, line_end - line_start + 1);
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsCallStatement(string text)
        {
            // Text with no DESCRIBE or OPEN token, including empty text, returns true.
            Lexer lexer = GetLexer(text);
            Token token = lexer.GetNextToken();
            bool canBeCached = true;
            while (token.Type != TokenType.EOF)
            {
                if (token.Id == PgSqlLexem.PGTSS_DESCRIBE)
                {
                    canBeCached = false;
                    break;
                }
                if (token.Id == PgSqlLexem.PGTSS_OPEN)
                {
                    canBeCached = false;
                    break;
                }
                token = lexer.GetNextToken();
            }
            return canBeCached;
        }
    }
}
