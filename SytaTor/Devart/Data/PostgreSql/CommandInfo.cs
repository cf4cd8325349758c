using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// One statement on its way through a protocol handler, and the results it brings back. It runs
	/// the text as a simple query (all statements of a batch, one result per row description), or
	/// through the extended protocol (parse and describe a named statement, then bind parameter
	/// values and execute it, fetching all rows at once or FetchSize rows a time). Rows are kept as
	/// lists of column values, or, in sequential mode, read field by field from the stream. The
	/// short names are those the older protocol handler and the notification monitor call.
	/// </summary>
	internal sealed class CommandInfo : IDisposable
	{
		private const int RefCursorOid = 1790;

		private sealed class Result
		{
			public int FieldCount;
			public FieldDescriptor[] Fields;
			public byte[] NullMap;
			public ArrayList Values = new ArrayList();
		}

		private readonly ProtocolHandler handler;
		private readonly ConnectionContext context;
		private readonly string queryText;
		private readonly bool simple;
		private bool fetchAll;
		private string[] parameterTexts;
		private string statementName = string.Empty;
		private FieldDescriptor[] parameters;
		private int parameterCount;
		private readonly List<Result> results = new List<Result>();
		private int resultIndex;
		private int recordsAffected = -1;
		private long lastInsertId;
		private int fetchSize;
		private int commandTimeout;
		private bool sequential;
		private bool prepared;
		private int executeCount;
		private bool executed;
		private bool syncPending;
		private bool portalOpen;
		private bool portalSuspended;
		private bool rowPending;
		private bool cancelled;
		private bool disposed;
		private bool schemaOnly;

		/// <param name="simple">Run the text as a simple query (no parameters, any number of statements).</param>
		public CommandInfo(ProtocolHandler handler, string queryText, bool simple)
			: this(handler, queryText, simple, true)
		{
		}

		/// <param name="fetchAll">Read all rows at once rather than FetchSize rows a time.</param>
		public CommandInfo(ProtocolHandler handler, string queryText, bool simple, bool fetchAll)
		{
			this.handler = handler;
			this.context = handler.Connection();
			this.queryText = queryText;
			this.simple = simple;
			this.fetchAll = fetchAll;
		}

		#region Settings given by the command

		/// <summary>
		/// The text form of each $n parameter value, null for NULL.
		/// </summary>
		public void SetParameterTexts(string[] texts) { parameterTexts = texts; }

		public void SetCommandTimeout(int seconds) { commandTimeout = seconds; }

		public void SetSchemaOnly(bool value) { schemaOnly = value; }

		/// <summary>
		/// Makes a prepared statement ready to run again.
		/// </summary>
		public void Reset()
		{
			executed = false;
			disposed = false;
			resultIndex = 0;
		}

		#endregion

		#region Members the protocol handlers call

		public bool am() { return simple; }

		/// <summary>
		/// A Sync went out with the request, so the read goes on to ReadyForQuery after an error.
		/// </summary>
		public bool ah() { return syncPending; }

		public bool an() { return IsPrepared(); }

		public int a2() { return PrepareCount(); }

		public int w() { return recordsAffected; }

		public string QueryText() { return queryText; }

		public string ac() { return queryText; }

		public bool Simple() { return true; }

		public bool WithoutData() { return sequential; }

		public bool ao() { return sequential; }

		public int FieldCount() { return Filling == null ? 0 : Filling.FieldCount; }

		public int y() { return FieldCount(); }

		/// <summary>
		/// A row description starts a new result.
		/// </summary>
		public void SetFieldCount(int count)
		{
			Result result = new Result();
			result.FieldCount = count;
			results.Add(result);
		}

		public void u(int count) { SetFieldCount(count); }

		public FieldDescriptor[] Fields() { return Filling == null ? null : Filling.Fields; }

		public void SetFields(FieldDescriptor[] fields) { Filling.Fields = fields; }

		public void s(FieldDescriptor[] fields) { SetFields(fields); }

		public byte[] av() { return Filling.NullMap; }

		public void SetNullMap(byte[] map) { Filling.NullMap = map; }

		public void s(byte[] map) { SetNullMap(map); }

		public ArrayList Values() { return Filling.Values; }

		public ArrayList au() { return Values(); }

		public void SetValues(ArrayList values) { Filling.Values = values; }

		public void s(ArrayList values) { SetValues(values); }

		/// <summary>
		/// Splits a data row body (length and bytes per column, -1 for NULL) into column values.
		/// </summary>
		public void AddRows(byte[] data, int fieldCount, ArrayList values)
		{
			int pos = 0;
			for (int i = 0; i < fieldCount; i++)
			{
				int length = (data[pos] << 24) | (data[pos + 1] << 16) | (data[pos + 2] << 8) | data[pos + 3];
				pos += 4;
				if (length < 0)
				{
					values.Add(null);
					continue;
				}
				byte[] value = new byte[length];
				Buffer.BlockCopy(data, pos, value, 0, length);
				pos += length;
				values.Add(value);
			}
		}

		/// <summary>
		/// Rows of a completed INSERT, UPDATE, DELETE or MOVE.
		/// </summary>
		public void t(int rows)
		{
			recordsAffected = recordsAffected < 0 ? rows : recordsAffected + rows;
		}

		/// <summary>
		/// The oid an INSERT reports.
		/// </summary>
		public void s(long oid) { lastInsertId = oid; }

		public void v(bool value) { cancelled = value; }

		/// <summary>
		/// The portal stopped at the row limit; more rows wait on the server.
		/// </summary>
		public void ab(bool value) { portalSuspended = value; }

		public string StatementName() { return statementName; }

		public void SetStatementName(string name) { statementName = name; }

		public int FetchSize() { return fetchAll ? 0 : fetchSize; }

		public bool FetchAll() { return fetchAll; }

		/// <summary>
		/// A statement not prepared by the user is closed once its rows are read.
		/// </summary>
		public bool AutoUnprepare() { return !prepared; }

		public bool IsPrepared() { return prepared; }

		public int PrepareCount() { return executeCount; }

		public void SetOpen(bool open) { portalOpen = open; }

		public bool IsDisposed() { return disposed; }

		public FieldDescriptor[] Parameters() { return parameters; }

		public void SetParameters(FieldDescriptor[] value) { parameters = value; }

		public int ParameterCount() { return parameterCount; }

		public void SetParameterCount(int count) { parameterCount = count; }

		/// <summary>
		/// The parameter values in the connection's encoding, one per $n of the statement.
		/// </summary>
		public byte[][] ParameterValues()
		{
			int count = parameterTexts == null ? 0 : parameterTexts.Length;
			byte[][] values = new byte[count][];
			Encoding encoding = handler.Encoding();
			for (int i = 0; i < count; i++)
			{
				string text = parameterTexts[i];
				bool binary = parameters != null && i < parameters.Length && parameters[i].FormatCode == 1;
				if (text == null)
					values[i] = null;
				else if (binary && text.StartsWith("\\x"))
					values[i] = ColumnReader.HexToBytes(text);
				else
					values[i] = encoding.GetBytes(text);
			}
			return values;
		}

		/// <summary>
		/// Runs the text as a simple query and reads the whole answer.
		/// </summary>
		public void aw()
		{
			executed = true;
			syncPending = true;
			handler.Execute(this, true);
		}

		#endregion

		#region Execution

		private Result Filling
		{
			get { return results.Count == 0 ? null : results[results.Count - 1]; }
		}

		private Result Current
		{
			get { return resultIndex < results.Count ? results[resultIndex] : null; }
		}

		/// <summary>
		/// Parses and describes the statement under a name of its own; it stays prepared until
		/// disposed.
		/// </summary>
		public void Prepare()
		{
			if (simple || prepared)
				return;
			PrepareStatement();
			prepared = true;
		}

		private void PrepareStatement()
		{
			statementName = context.NextStatementName();
			results.Clear();
			syncPending = true;
			handler.SetSocketTimeout(commandTimeout);
			handler.BindStatement(this);
		}

		/// <summary>
		/// Sends the statement unless it has run already, and reads the first rows.
		/// </summary>
		public void ReceiveResultsIfNeed()
		{
			if (executed)
				return;
			executed = true;
			recordsAffected = -1;
			handler.SetSocketTimeout(commandTimeout);
			if (simple)
			{
				results.Clear();
				syncPending = true;
				handler.Execute(this, true);
				rowPending = sequential && handler.State() == ExecutionStage.Executing;
				return;
			}
			if (!prepared)
				PrepareStatement();
			if (schemaOnly)
			{
				if (!prepared)
					handler.DescribeStatement(this);
				return;
			}
			resultIndex = 0;
			if (Current != null)
				Current.Values.Clear();
			// The described result keeps the row description; the execution adds no new one.
			portalSuspended = false;
			portalOpen = true;
			syncPending = fetchAll;
			handler.CloseStatement(this);
			executeCount++;
			rowPending = sequential && handler.State() == ExecutionStage.Executing;
			if (fetchAll || handler.State() == ExecutionStage.f)
				portalOpen = false;
		}

		/// <summary>
		/// Fetches the next batch of a portal read FetchSize rows a time; false when none is left.
		/// </summary>
		public bool ReceiveRow()
		{
			if (Current != null)
				Current.Values.Clear();
			if (!portalOpen)
				return false;
			if (handler.State() == ExecutionStage.Fetching)
			{
				portalSuspended = false;
				syncPending = false;
				handler.ExecuteStatement(this);
				if (handler.State() == ExecutionStage.f)
					portalOpen = false;
				if (GetRecordsReceived() > 0)
					return true;
			}
			FinishPortal();
			return false;
		}

		/// <summary>
		/// Ends the extended-protocol exchange of a portal that is done: closes the statement (or
		/// syncs) so the server is ready for the next query.
		/// </summary>
		private void FinishPortal()
		{
			if (!portalOpen)
				return;
			portalOpen = false;
			if (AutoUnprepare() && !string.IsNullOrEmpty(statementName))
				handler.DescribeStatement(this);
			else
				handler.TryExecuteSelect(true, true);
		}

		public ConnectionContext GetClientConnection() { return context; }

		public bool IsFetchAll() { return fetchAll || simple; }

		public void SetRowsFetching(int rows) { fetchSize = rows; }

		public void SetSequentialAccess(bool value) { sequential = value; }

		/// <summary>
		/// Results always come in text format, which every type can be read from.
		/// </summary>
		public void SetBinary(bool value) { }

		public int GetRecordsAffected() { return recordsAffected; }

		public long GetLastInsertId() { return lastInsertId; }

		public bool IsCancelled() { return cancelled; }

		#endregion

		#region Results

		public int GetFieldCount()
		{
			Result result = Current;
			return result == null ? 0 : result.FieldCount;
		}

		public FieldDescriptor[] GetColumnDescriptions()
		{
			Result result = Current;
			return result == null ? null : result.Fields;
		}

		public FieldDescriptor GetColumn(int index) { return Current.Fields[index]; }

		public int GetResultNumber() { return resultIndex; }

		public int GetRecordsReceived()
		{
			Result result = Current;
			if (result == null || result.FieldCount == 0)
				return 0;
			return result.Values.Count / result.FieldCount;
		}

		public bool IsEmpty()
		{
			Result result = Current;
			if (result == null || result.FieldCount == 0)
				return true;
			return GetRecordsReceived() == 0 && !rowPending && !portalSuspended;
		}

		/// <summary>
		/// Moves to the next result of a batch.
		/// </summary>
		public bool NextResult()
		{
			if (sequential)
				while (HasMoreRows())
				{
				}
			if (resultIndex + 1 >= results.Count)
			{
				resultIndex = results.Count;
				return false;
			}
			resultIndex++;
			return true;
		}

		public byte[] GetRow(int row, int column, out int offset, out int length)
		{
			Result result = Current;
			int index = row * result.FieldCount + column;
			byte[] value = (byte[])result.Values[index];
			FieldDescriptor field = result.Fields[column];
			// A bytea in text form ("\\x0a0b") is turned into its bytes once.
			if (value != null && field.sourceTypeOid == (int)PgSqlType.ByteA && field.formatCode == 0 && value.Length >= 2 && value[0] == '\\' && value[1] == 'x')
			{
				value = ColumnReader.HexToBytes(Encoding.ASCII.GetString(value));
				result.Values[index] = value;
			}
			offset = 0;
			length = value == null ? -1 : value.Length;
			return value;
		}

		public bool HasOnlyRefcursors()
		{
			if (results.Count == 0)
				return false;
			foreach (Result result in results)
				if (result.FieldCount != 1 || result.Fields[0].typeOid != RefCursorOid)
					return false;
			return true;
		}

		public string[] GetCursorNames()
		{
			List<string> names = new List<string>();
			Encoding encoding = handler.Encoding();
			foreach (Result result in results)
				foreach (byte[] value in result.Values)
					if (value != null)
						names.Add(encoding.GetString(value));
			return names.ToArray();
		}

		#endregion

		#region Sequential reading

		/// <summary>
		/// Goes to the next row on the stream; false once the result has no more.
		/// </summary>
		public bool HasMoreRows()
		{
			if (!rowPending)
				return false;
			handler.SkipRemainingFields();
			handler.ReadResponses(false, true);
			rowPending = handler.State() == ExecutionStage.Executing;
			return rowPending;
		}

		/// <summary>
		/// Reads the size of the next field: -1 for NULL.
		/// </summary>
		public int SizeOf() { return handler.ReadNextField(); }

		/// <summary>
		/// Skips the rest of the current field and the next count fields.
		/// </summary>
		public void Shift(int count)
		{
			handler.SkipRemainingBytes();
			for (int i = 0; i < count; i++)
			{
				handler.ReadNextField();
				handler.SkipRemainingBytes();
			}
		}

		public byte[] ReadColumn(int length, out int offset)
		{
			offset = 0;
			if (length < 0)
				return null;
			byte[] data = new byte[length];
			int remaining;
			int done = 0;
			while (done < length)
			{
				int read = handler.ReadBytes(data, done, length - done, out remaining);
				if (read == 0)
					break;
				done += read;
			}
			return data;
		}

		public int SkipBytes(int count, out int realRead)
		{
			realRead = handler.SkipBytes(count);
			return realRead;
		}

		public int Read(byte[] buffer, int offset, int count)
		{
			int remaining;
			return handler.ReadBytes(buffer, offset, count, out remaining);
		}

		public int SkipCharacters(int count)
		{
			int read;
			return ReadChars(null, 0, count, out read);
		}

		/// <summary>
		/// Decodes up to count characters of the field (into buffer unless it is null); realRead
		/// gets the bytes used.
		/// </summary>
		public int ReadChars(char[] buffer, int offset, int count, out int realRead)
		{
			Decoder decoder = handler.Encoding().GetDecoder();
			byte[] one = new byte[1];
			char[] chars = new char[2];
			int produced = 0;
			realRead = 0;
			int remaining;
			while (produced < count && handler.ReadBytes(one, 0, 1, out remaining) == 1)
			{
				realRead++;
				int n = decoder.GetChars(one, 0, 1, chars, 0);
				for (int k = 0; k < n && produced < count; k++, produced++)
					if (buffer != null)
						buffer[offset + produced] = chars[k];
			}
			return produced;
		}

		#endregion

		/// <summary>
		/// Reads what is left of the answer and releases the statement unless it was prepared.
		/// </summary>
		public void Dispose()
		{
			if (disposed)
				return;
			try
			{
				while (HasMoreRows())
				{
				}
				FinishPortal();
			}
			finally
			{
				disposed = true;
			}
		}

		/// <summary>
		/// Closes a prepared statement on the server.
		/// </summary>
		public void Unprepare()
		{
			if (!prepared)
				return;
			prepared = false;
			handler.DescribeStatement(this);
		}
	}
}
