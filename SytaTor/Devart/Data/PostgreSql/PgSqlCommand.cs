/*
 * Runs SQL on a PgSqlConnection and translates :name markers before anything is sent. ScanText
 * rewrites the text in one of two ways: it turns markers into positional $n with their value texts
 * collected separately, or it writes the values in as literals. ExecuteLocked then builds a
 * CommandInfo that either runs as a simple query or binds those texts, and it reuses the one made
 * by Prepare while text and connection are unchanged. Every execution goes through Execute under
 * the connection's ExecutionLock, and ExecuteNonQuery and ExecuteScalar are built on the reader.
 * Changing CommandText or Connection drops the prepared statement.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text;
using JallaRel.Data;

namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// An SQL statement (or batch) on a PgSqlConnection. Parameters are written :name in the text.
	/// Text without parameters, and any text when UnpreparedExecute is set (values written into
	/// the text as literals), runs as a simple query; otherwise the statement is parsed on the
	/// server and the values are bound to it.
	/// </summary>
	public class PgSqlCommand : DbCommand, IDbCommandExtension, ICloneable
	{
		private string commandText = string.Empty;
		private CommandType commandType = CommandType.Text;
		private PgSqlConnection connection;
		private PgSqlTransaction transaction;
		/// <summary>
		/// Starts at 30; commands made by PgSqlConnection.CreateDbCommand get this value from the
		/// connection options instead.
		/// </summary>
		private int commandTimeout = 30;
		private int fetchSize;
		private bool fetchAll = true;
		private readonly PgSqlParameterCollection parameters = new PgSqlParameterCollection();
		/// <summary>
		/// Set only by Prepare. preparedText records the CommandText it was made for, so
		/// ExecuteLocked can tell whether it still applies.
		/// </summary>
		private CommandInfo preparedInfo;
		private string preparedText;

		public PgSqlCommand()
		{
		}

		public PgSqlCommand(string commandText)
		{
			CommandText = commandText;
		}

		public PgSqlCommand(string commandText, PgSqlConnection connection)
			: this(commandText)
		{
			Connection = connection;
		}

		public override string CommandText
		{
			get { return commandText; }
			set
			{
				// Unprepare runs before the text changes, so the statement parsed for the old text
				// is released.
				Unprepare();
				commandText = value ?? string.Empty;
			}
		}

		public override CommandType CommandType
		{
			get { return commandType; }
			set { commandType = value; }
		}

		public override int CommandTimeout
		{
			get { return commandTimeout; }
			set
			{
				if (value < 0)
					throw new ArgumentException("CommandTimeout must be 0 or more.");
				commandTimeout = value;
			}
		}

		public new PgSqlConnection Connection
		{
			get { return connection; }
			set
			{
				// A different connection drops the prepared statement made on the old one;
				// assigning the same connection keeps it.
				if (connection != value)
					Unprepare();
				connection = value;
			}
		}

		protected override DbConnection DbConnection
		{
			get { return connection; }
			set { Connection = (PgSqlConnection)value; }
		}

		public new PgSqlTransaction Transaction
		{
			get { return transaction; }
			set { transaction = value; }
		}

		protected override DbTransaction DbTransaction
		{
			get { return transaction; }
			set { transaction = (PgSqlTransaction)value; }
		}

		public new PgSqlParameterCollection Parameters { get { return parameters; } }

		protected override DbParameterCollection DbParameterCollection { get { return parameters; } }

		/// <summary>
		/// Rows read a time when FetchAll is off; 0 lets the reader grow the batches.
		/// </summary>
		public int FetchSize
		{
			get { return fetchSize; }
			set { fetchSize = value; }
		}

		/// <summary>
		/// Read all rows when executed (the default), rather than FetchSize rows a time.
		/// </summary>
		public bool FetchAll
		{
			get { return fetchAll; }
			set { fetchAll = value; }
		}

		/// <summary>
		/// Run as a simple query, with the parameter values written into the text.
		/// </summary>
		public bool UnpreparedExecute { get; set; }

		/// <summary>
		/// Check that every :name of the text has a parameter before running.
		/// </summary>
		public bool ParameterCheck { get; set; }

		public override bool DesignTimeVisible { get; set; }

		public override UpdateRowSource UpdatedRowSource { get; set; }

		public override void Cancel()
		{
			// Sends a cancel request only while the connection is open; otherwise it does nothing.
			if (connection != null && connection.State == ConnectionState.Open)
				connection.GetInnerConnection().ak().SendCancelRequest();
		}

		protected override DbParameter CreateDbParameter()
		{
			return new PgSqlParameter();
		}

		public new PgSqlParameter CreateParameter()
		{
			return new PgSqlParameter();
		}

		/// <summary>
		/// Adds a parameter for each :name of the text that has none yet.
		/// </summary>
		public void CreateParameters()
		{
			// Called with no parameter collection, ScanText only gathers names. Each new name gets
			// a parameter with a null value, and names already present are left alone.
			foreach (string name in ScanText(Statement(), null, null, false).Names)
				if (parameters.IndexOf(name) < 0)
					parameters.Add(new PgSqlParameter(name, null));
		}

		/// <summary>
		/// Parses the statement on the server once; later runs only bind and execute it.
		/// </summary>
		public override void Prepare()
		{
			CheckReady();
			// Further calls do nothing once the command is prepared, and commands with
			// UnpreparedExecute set are never prepared.
			if (preparedInfo != null || UnpreparedExecute)
				return;
			Scan scan = ScanText(Statement(), parameters, null, false);
			// A batch without parameters stays unprepared and later runs as a simple query.
			if (scan.Names.Count == 0 && scan.Batch)
				return;
			// The false argument marks the statement as not simple. Its text holds $n markers, and
			// values are bound at each execution.
			CommandInfo info = new CommandInfo(connection.GetInnerConnection().ak(), scan.Text, false, fetchAll);
			info.SetCommandTimeout(commandTimeout);
			info.Prepare();
			preparedInfo = info;
			preparedText = commandText;
		}

		private void Unprepare()
		{
			// The field is cleared before the server call, so the command counts as unprepared
			// even if that call fails; nothing is sent when the connection is closed.
			CommandInfo info = preparedInfo;
			preparedInfo = null;
			if (info != null && connection != null && connection.State == ConnectionState.Open)
				info.Unprepare();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				Unprepare();
			base.Dispose(disposing);
		}

		public override int ExecuteNonQuery()
		{
			using (PgSqlDataReader reader = ExecuteReader())
			{
				// Every result set is read through before RecordsAffected is taken.
				while (reader.NextResult())
				{
				}
				return reader.RecordsAffected;
			}
		}

		public override object ExecuteScalar()
		{
			// Returns the first column of the first row, or null when there is no row.
			using (PgSqlDataReader reader = ExecuteReader(CommandBehavior.SingleRow))
				return reader.Read() ? reader.GetValue(0) : null;
		}

		public new PgSqlDataReader ExecuteReader()
		{
			return ExecuteReader(CommandBehavior.Default);
		}

		public new PgSqlDataReader ExecuteReader(CommandBehavior behavior)
		{
			return Execute(Statement(), behavior);
		}

		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
		{
			return ExecuteReader(behavior);
		}

		/// <summary>
		/// Reads maxRecords rows from startRecord on (all from it when maxRecords is 0).
		/// </summary>
		internal PgSqlDataReader ExecutePageReader(CommandBehavior behavior, int startRecord, int maxRecords)
		{
			// When no paging is asked for, the statement runs unchanged.
			if (startRecord == 0 && maxRecords == 0)
				return ExecuteReader(behavior);
			// The statement is wrapped as a subquery with trailing semicolons and whitespace
			// trimmed, so it stays valid inside the parentheses; start 20 with max 10 ends the
			// text with LIMIT 10 OFFSET 20.
			string page = "SELECT * FROM (" + Statement().TrimEnd(' ', ';', '\r', '\n', '\t') + ") AS page";
			if (maxRecords > 0)
				page += " LIMIT " + maxRecords.ToString(CultureInfo.InvariantCulture);
			page += " OFFSET " + startRecord.ToString(CultureInfo.InvariantCulture);
			return Execute(page, behavior);
		}

		IDataReader IDbCommandExtension.ExecutePageReader(CommandBehavior behavior, int startRecord, int maxRecords)
		{
			return ExecutePageReader(behavior, startRecord, maxRecords);
		}

		private PgSqlDataReader Execute(string text, CommandBehavior behavior)
		{
			CheckReady();
			// Executions on one connection are serialised by its ExecutionLock, and the lock also
			// covers the first batch of rows.
			lock (connection.ExecutionLock)
				return ExecuteLocked(text, behavior);
		}

		private PgSqlDataReader ExecuteLocked(string text, CommandBehavior behavior)
		{
			ConnectionContext context = connection.GetInnerConnection();
			CommandInfo info;
			// The prepared statement is reused only for the text it was prepared for and only when
			// the plain statement runs, not a paged wrapper; only fresh value texts are bound.
			if (preparedInfo != null && preparedText == commandText && text == Statement())
			{
				info = preparedInfo;
				info.Reset();
				info.SetParameterTexts(ScanText(text, parameters, context.ak().Encoding(), false).Values);
			}
			else
			{
				// SchemaOnly or SequentialAccess forces the bound path even when there are no
				// parameters.
				bool streamed = (behavior & (CommandBehavior.SchemaOnly | CommandBehavior.SequentialAccess)) != 0;
				Scan scan = ScanText(text, parameters, context.ak().Encoding(), UnpreparedExecute);
				// SELECT 1 with default behaviour has no markers and runs simple, SELECT :a runs
				// with $1 bound, and a batch always runs simple.
				bool simple = UnpreparedExecute || scan.Batch || (scan.Names.Count == 0 && !streamed);
				info = new CommandInfo(context.ak(), scan.Text, simple, fetchAll);
				if (!simple)
					info.SetParameterTexts(scan.Values);
			}
			info.SetCommandTimeout(commandTimeout);
			info.SetSchemaOnly((behavior & CommandBehavior.SchemaOnly) != 0);
			PgSqlDataReader reader = new PgSqlDataReader(this, info, behavior);
			// The reader is registered on the connection before the first fetch and unregistered
			// again if that fetch fails.
			connection.SetReader(reader);
			try
			{
				reader.ReadFirstBatch();
			}
			catch
			{
				connection.CloseReader(reader);
				try
				{
					info.Dispose();
				}
				catch (PgSqlException)
				{
				}
				throw;
			}
			return reader;
		}

		private void CheckReady()
		{
			if (connection == null || connection.State != ConnectionState.Open)
				throw new InvalidOperationException(ErrorMessages.GetString("ConnMustOpen"));
			if (commandText.Length == 0)
				throw new InvalidOperationException(ErrorMessages.GetString("CommandTextEmpty"));
		}

		/// <summary>
		/// The SQL the command type stands for.
		/// </summary>
		private string Statement()
		{
			// TableDirect treats CommandText as a table name. StoredProcedure calls CommandText as
			// a function with one :marker per Input or InputOutput parameter, in collection order,
			// so f with parameters a and b becomes SELECT * FROM f(:a, :b).
			switch (commandType)
			{
				case CommandType.TableDirect:
					return "SELECT * FROM " + commandText;
				case CommandType.StoredProcedure:
					StringBuilder call = new StringBuilder("SELECT * FROM " + commandText + "(");
					int n = 0;
					foreach (PgSqlParameter parameter in parameters)
					{
						if (parameter.Direction == ParameterDirection.ReturnValue || parameter.Direction == ParameterDirection.Output)
							continue;
						call.Append(n++ > 0 ? ", :" : ":").Append(parameter.BareName);
					}
					return call.Append(")").ToString();
				default:
					return commandText;
			}
		}

		/// <summary>
		/// Result of ScanText: the rewritten text, the distinct names turned into markers in
		/// first-seen order (entry i becomes $i+1), their value texts in the same order, and
		/// whether more than one statement was found.
		/// </summary>
		private sealed class Scan
		{
			public string Text;
			public List<string> Names = new List<string>();
			public string[] Values;
			public bool Batch;
		}

		/// <summary>
		/// Finds the :name markers outside quotes, comments and :: casts. Each distinct name becomes
		/// $n (with its value's text in Values), or, with inline set, the value as a literal. Batch
		/// tells whether the text holds more than one statement.
		/// </summary>
		private Scan ScanText(string text, PgSqlParameterCollection values, Encoding encoding, bool inline)
		{
			Scan scan = new Scan();
			StringBuilder result = new StringBuilder(text.Length);
			List<string> texts = new List<string>();
			// A ';' outside quotes and comments only sets statementEnded. Batch becomes true once
			// non-space text or a marker follows it, so SELECT 1; is one statement and SELECT 1;
			// SELECT 2 is a batch.
			bool statementEnded = false;
			int i = 0;
			while (i < text.Length)
			{
				char c = text[i];
				int end = i + 1;
				// Quoted strings and identifiers are copied whole, and a doubled quote does not
				// end them; in 'it''s :x' the :x is not a marker.
				if (c == '\'' || c == '"')
				{
					while (end < text.Length && !(text[end] == c && (end + 1 >= text.Length || text[end + 1] != c)))
						end += text[end] == c ? 2 : 1;
					end++;
				}
				else if (c == '-' && i + 1 < text.Length && text[i + 1] == '-')
				{
					// A line comment runs up to the newline, and the newline itself is then copied
					// on the next pass.
					end = text.IndexOf('\n', i);
					end = end < 0 ? text.Length : end;
				}
				else if (c == '/' && i + 1 < text.Length && text[i + 1] == '*')
				{
					end = text.IndexOf("*/", i + 2, StringComparison.Ordinal);
					end = end < 0 ? text.Length : end + 2;
				}
				else if (c == '$' && (i == 0 || !char.IsLetterOrDigit(text[i - 1])) && DollarTag(text, i) != null)
				{
					string tag = DollarTag(text, i);
					end = text.IndexOf(tag, i + tag.Length, StringComparison.Ordinal);
					end = end < 0 ? text.Length : end + tag.Length;
				}
				else if (c == ':' && i + 1 < text.Length && text[i + 1] == ':')
					end = i + 2;
				else if (c == ':' && i + 1 < text.Length && (char.IsLetter(text[i + 1]) || text[i + 1] == '_') && (i == 0 || text[i - 1] != ':'))
				{
					while (end < text.Length && (char.IsLetterOrDigit(text[end]) || text[end] == '_'))
						end++;
					string name = text.Substring(i + 1, end - i - 1);
					if (statementEnded)
						scan.Batch = true;
					if (values == null)
					{
						if (!scan.Names.Contains(name))
							scan.Names.Add(name);
						result.Append(text, i, end - i);
						i = end;
						continue;
					}
					int index = values.IndexOf(name);
					if (index < 0)
					{
						// An unknown name is an error when ParameterCheck is set or the command
						// has any parameters; with an empty collection the marker is sent
						// unchanged.
						if (ParameterCheck || values.Count > 0)
							throw new InvalidOperationException(ErrorMessages.GetString("ParameterNotFound", name));
						result.Append(text, i, end - i);
						i = end;
						continue;
					}
					PgSqlParameter parameter = values[index];
					if (inline)
						result.Append(PgSqlUtils.ParamValueToStr(encoding, parameter.PgSqlType, parameter.Value, true, false));
					else
					{
						// Repeated names share one position: :a + :b + :a becomes $1 + $2 + $1,
						// and only two value texts are kept.
						int position = scan.Names.IndexOf(name);
						if (position < 0)
						{
							scan.Names.Add(name);
							texts.Add(parameter.ValueText(encoding));
							position = scan.Names.Count - 1;
						}
						result.Append('$').Append((position + 1).ToString(CultureInfo.InvariantCulture));
					}
					i = end;
					continue;
				}
				else if (c == ';')
					statementEnded = true;
				else if (statementEnded && !char.IsWhiteSpace(c))
					scan.Batch = true;
				// Anything not consumed above is copied as is. Math.Min covers an unterminated
				// quote, whose end goes one past the text length.
				result.Append(text, i, Math.Min(end, text.Length) - i);
				i = end;
			}
			scan.Text = result.ToString();
			scan.Values = texts.ToArray();
			return scan;
		}

		private static string DollarTag(string text, int start)
		{
			// Returns the tag with both $ signs, or null. The name between them is letters, digits
			// or underscores and may not start with a digit, so $$ and $body$ are tags and $1 is
			// not.
			int end = start + 1;
			while (end < text.Length && (char.IsLetterOrDigit(text[end]) || text[end] == '_'))
				end++;
			if (end < text.Length && text[end] == '$' && (end == start + 1 || !char.IsDigit(text[start + 1])))
				return text.Substring(start, end - start + 1);
			return null;
		}

		public object Clone()
		{
			// The prepared state is not copied, so the copy prepares again if asked; parameters
			// are cloned one by one so the two commands don't share them.
			PgSqlCommand copy = new PgSqlCommand(commandText, connection);
			copy.commandType = commandType;
			copy.commandTimeout = commandTimeout;
			copy.fetchSize = fetchSize;
			copy.fetchAll = fetchAll;
			copy.transaction = transaction;
			copy.UnpreparedExecute = UnpreparedExecute;
			copy.ParameterCheck = ParameterCheck;
			copy.UpdatedRowSource = UpdatedRowSource;
			foreach (PgSqlParameter parameter in parameters)
				copy.parameters.Add((PgSqlParameter)parameter.Clone());
			return copy;
		}
	}
}
