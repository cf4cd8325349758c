/*
 * Implements the extended-query form of the PostgreSQL version 3 frontend/backend protocol on top
 * of ProtocolHandler. Statements are prepared with Parse and Describe, run with Bind and Execute,
 * and closed with Close. Incoming row descriptions, data rows, parameter descriptions,
 * notifications and errors are decoded into the CommandInfo held as CurrentQuery. Outgoing
 * messages are opened by OnUnknownMessage with their type byte and closed by OnReset. Synchronize
 * appends a Sync message and can read responses, while Sync sends a Flush message instead and then
 * reads. Execution progress is shared with the base class through ChangeState and State.
 */
using System;
using System.Collections;
using Devart.Data.PostgreSql;

	internal class ExtendedProtocolHandler:ProtocolHandler {
	public ExtendedProtocolHandler(ConnectionContext server):base(server) {
	}
	public override ProtocolVersion GetProtocolVersion() {
		return ProtocolVersion.Ver30;
	}
	/// <summary>
	/// Sends Parse plus Describe for the statement under its PRSTMT name, then a Sync, and reads
	/// the replies. If that fails, Write(msg) closes the statement on the server before the
	/// exception is rethrown, so the state stays at Preparing.
	/// </summary>
	public override void BindStatement(CommandInfo msg) {
		ChangeState(ExecutionStage.Preparing,msg);
		try {
			Write(GetPrepareName(msg.StatementName()),msg.QueryText());
			Synchronize(true);
		} catch(Exception ex) {
			Write(msg);
			throw ex;
		}
		ChangeState(ExecutionStage.Prepared,null);
	}
	public override void DescribeStatement(CommandInfo msg) {
		try {
			// Describing is skipped in simple-query mode. In extended mode it closes the prepared
			// statement, and any failure is swallowed.
			if (!UsesSimpleQuery())
				Write(msg);
		} catch {
		}
	}
	public override void ExecuteStatement(CommandInfo msg) {
		ChangeState(ExecutionStage.Executing,msg);
		int num=msg.FetchSize();
		// A fetch size of 0 becomes 100, so each Execute asks for at most 100 rows from the
		// unnamed portal.
		if (num==0)
			num=100;
		Execute(GetPortalName(msg.StatementName()),num);
		Sync();
		// Once the reply handling has moved the state away from Fetching or Executing, the portal
		// is finished. Auto-unprepare then closes the statement, and Write already synchronizes,
		// so the return skips a second Sync.
		if (State()!=ExecutionStage.Fetching && State()!=ExecutionStage.Executing) {
			CurrentQuery().SetOpen(false);
			if (msg.AutoUnprepare()) {
				Write(msg);
				return;
			}
			Synchronize(true);
		}
	}
	/// <summary>
	/// Binds the parameter values to the prepared statement and executes the unnamed portal.
	/// </summary>
	public override void CloseStatement(CommandInfo msg) {
		ChangeState(ExecutionStage.Executing,msg);
		int num=msg.FetchSize();
		byte[][] columns=msg.ParameterValues();
		// With FetchAll the row limit stays 0, which in the protocol means no limit. Otherwise 0
		// is raised to 100 rows per Execute.
		if (!msg.FetchAll() && num==0) {
			num=100;
		}
		Bind(msg,columns);
		Execute("",num);
		// All rows are wanted, so a Sync ends the exchange at once. Auto-unprepare closes the
		// statement, which already synchronizes.
		if (msg.FetchAll()) {
			if (msg.AutoUnprepare()) {
				Write(msg);
				return;
			}
			Synchronize(true);
			return;
		}
		Sync();
		SetCurrentQuery(msg);
		// A prepared statement whose PrepareCount is 0 is closed right after its first partial
		// fetch when auto-unprepare is set.
		if (msg.IsPrepared() && msg.PrepareCount()==0 && msg.AutoUnprepare()) {
			Write(msg);
		}
	}
	/// <summary>
	/// Returns false when the Sync exchange fails and error is false. When error is true, the
	/// exception propagates instead.
	/// </summary>
	public override bool TryExecuteSelect(bool fatal, bool error) {
		try {
			Synchronize(fatal);
			return true;
		} catch {
			if (error)
				throw;
			return false;
		}
	}
	public override void OnConnectionOpened() {
		try {
			Synchronize(true);
		} catch {
			// A failed first Sync after opening closes the connection rather than leaving it half
			// initialized.
			if (Connection()!=null)
				Connection().Close();
		}
	}
	/// <summary>
	/// Writes an 'S' (Sync) message through Terminate and flushes. It reads the backend replies
	/// only when readResponses is true.
	/// </summary>
	public void Synchronize(bool readResponses) {
		Terminate();
		Flush();
		if (readResponses)
			SyncResponses(false);
	}
	public override void ClearQuery(CommandInfo msg) {
		base.ClearQuery(msg);
		if (!UsesSimpleQuery()) {
			try {
				Write(msg);
			} catch {
			}
		}
		// The notices list is locked for the whole loop and Clear, so concurrent users of the same
		// list see it either full or empty.
		ArrayList descheduleAreas=notices;
		System.Threading.Monitor.Enter(descheduleAreas);
		try {
			foreach (string a in notices) {
				try {
					if (!msg.IsDisposed())
						Write(msg);
				} catch {
				}
			}
			notices.Clear();
		} finally {
			System.Threading.Monitor.Exit(descheduleAreas);
		}
		base.SetCurrentQuery(null);
	}
	/// <summary>
	/// Always returns the empty name, so every Bind and Execute targets the unnamed portal whatever
	/// statement name is passed.
	/// </summary>
	string GetPortalName(string name) {
		return "";
	}
	/// <summary>
	/// Sends an 'F' function-call message for function id tmp. It uses one binary argument format,
	/// per-argument length or -1 for null, and a binary result format. column_offset and
	/// column_sizes, when given, select a slice of each argument array.
	/// </summary>
	internal override int CallFunction(int tmp, byte[][] column, int[] column_offset, int[] column_sizes, byte[] buffer, int offset) {
		OnUnknownMessage('F');
		Stream().WriteInt(tmp);
		Stream().WriteShort(1);
		Stream().WriteShort(1);
		Stream().WriteShort((short)column.Length);
		for (int j=0; j<column.Length; j++) {
			if (column[j]==null) {
				Stream().WriteInt(-1);
			} else {
				int dataOffset=0;
				int thisLength=column[j].Length;
				if (column_offset!=null) {
					dataOffset=column_offset[j];
				}
				if (column_sizes!=null) {
					thisLength=column_sizes[j];
				}
				Stream().WriteInt(thisLength);
				Stream().WriteBytes(column[j],dataOffset,thisLength);
			}
		}
		Stream().WriteShort(1);
		OnReset();
		Sync();
		// The first int read is discarded. The next is the result length, and that many bytes are
		// copied into buffer starting at offset.
		Stream().ReadInt();
		int resultLength=Stream().ReadInt();
		Stream().ReadBytes(buffer,offset,resultLength);
		SyncResponses(true);
		return resultLength;
	}
	protected override void SendCleartextPassword(string password) {
		OnUnknownMessage('p');
		Stream().WriteString(password);
		OnReset();
		Flush();
	}
	protected override void SendCryptPassword(string password) {
		// Reads the two salt bytes that follow the authentication request and passes them as ASCII
		// to PasswordEncoder with the password.
		byte[] b=new byte[2];
		b[0]=(byte)Stream().ReadByte();
		b[1]=(byte)Stream().ReadByte();
		OnUnknownMessage('p');
		Stream().WriteString(PasswordEncoder.Encode(System.Text.Encoding.ASCII.GetString(b,0,2),password));
		OnReset();
		Flush();
	}
	protected override void SendMd5Password(string user, string password) {
		// Reads a four-byte salt for ComputeMd5Hash.
		byte[] header=new byte[4];
		header[0]=(byte)Stream().ReadByte();
		header[1]=(byte)Stream().ReadByte();
		header[2]=(byte)Stream().ReadByte();
		header[3]=(byte)Stream().ReadByte();
		byte[] b=ComputeMd5Hash(user,password,header);
		// Unlike the other password senders, writes the 'p' byte and the hash bytes directly,
		// without OnUnknownMessage/OnReset framing.
		Stream().WriteByte('p');
		Stream().WriteBytes(b);
		Flush();
	}
	protected override void SendGssToken(byte[] str2) {
		OnUnknownMessage('p');
		Stream().WriteBytes(str2);
		OnReset();
		Flush();
	}
	protected override void OnUnknownMessage(char b) {
		Stream().WriteByte(b);
		Stream().WriteLength();
	}
	protected override void OnReset() {
		Stream().WriteNull();
	}
	/// <summary>
	/// The startup message has no type byte. It holds the length, the protocol number, and user and
	/// database name/value pairs, and ends with a zero byte.
	/// </summary>
	protected override void SendStartupMessage(string dbname, string username) {
		Stream().WriteLength();
		Stream().WriteInt(196608);
		Stream().WriteString("user");
		Stream().WriteString(username);
		Stream().WriteString("database");
		Stream().WriteString(dbname);
		Stream().WriteByte('\0');
		Stream().WriteNull();
		Flush();
	}
	protected override bool ProcessMessage(char msgType, bool integralBug, bool entryPoint) {
		switch (msgType) {
			// CommandComplete. In extended mode, a query not fetching all rows returns to Idle and
			// yields false instead of the base result.
			case 'C':
				bool ret1=base.ProcessMessage(msgType,integralBug,entryPoint);
				if (UsesSimpleQuery())
					return ret1;
				if (CurrentQuery()!=null && !CurrentQuery().FetchAll()) {
					ChangeState(ExecutionStage.Idle,CurrentQuery());
					return false;
				}
				return ret1;
			case 's':
				if (!UsesSimpleQuery()) {
					base.ProcessMessage(msgType,integralBug,entryPoint);
					return false;
				}
				return base.ProcessMessage(msgType,integralBug,entryPoint);
			case 'S':
			// These messages carry a length int that is consumed here before the base class reads
			// the body.
			case 'K':
			case 'I':
				Stream().ReadInt();
				return base.ProcessMessage(msgType,integralBug,entryPoint);
			case 'Z':
				// ReadyForQuery: the length and the one-byte transaction status are consumed
				// before base handling.
				Stream().ReadInt();
				Stream().ReadByte();
				return base.ProcessMessage(msgType,integralBug,entryPoint);
			case 't':
				ParameterDescribe();
				return true;
			case 'G':
				CopyInResp();
				return base.ProcessMessage(msgType,integralBug,entryPoint);
			// Bind, Close and Parse completion messages carry only a length, so reading it is
			// enough.
			case '2':
				Stream().ReadInt();
				return true;
			case '3':
				Stream().ReadInt();
				return true;
			case '1':
				Stream().ReadInt();
				return true;
			default:
				return base.ProcessMessage(msgType,integralBug,entryPoint);
		}
	}
	protected override int ReadMessageLength() {
		return Stream().ReadInt();
	}
	protected override void ProcessNotification() {
		ReadMessageLength();
		int pid=Stream().ReadInt();
		string channel=Stream().ReadZABString();
		string payload=Stream().ReadZABString();
		Connection().Notify(pid,channel,payload);
	}
	protected override bool ProcessDataRow(bool save) {
		// The message length counts its own 4 bytes and the 2-byte column count. A length of 26
		// leaves 20 bytes of column data.
		int msgLength=ReadMessageLength()-6;
		Stream().ReadShort();
		// For a query without data, only the field count is recorded and the column bytes stay
		// unread.
		if (CurrentQuery().WithoutData()) {
			remainingFieldCount=CurrentQuery().FieldCount();
			return false;
		}
		// Simple queries hand the whole raw row to AddRows. Otherwise each column is read as a
		// length prefix, and -1 adds a null entry.
		if (CurrentQuery().Simple()) {
			byte[] data=Stream().ReadBytes(msgLength);
			CurrentQuery().AddRows(data,CurrentQuery().FieldCount(),CurrentQuery().Values());
		} else {
			for (int i=0; i<CurrentQuery().FieldCount(); i++) {
				int colSize=Stream().ReadInt();
				byte[] colData=null;
				if (colSize==-1) {
					CurrentQuery().Values().Add(colData);
				} else {
					colData=Stream().ReadBytes(colSize);
					CurrentQuery().Values().Add(colData);
				}
			}
		}
		return true;
	}
	protected override void ProcessRowDescription() {
		ReadMessageLength();
		CurrentQuery().SetFieldCount((int)Stream().ReadShort());
		CurrentQuery().SetFields(new FieldDescriptor[CurrentQuery().FieldCount()]);
		// One null-map bit per field, rounded up: 9 fields give (9+7)/8 = 2 bytes.
		CurrentQuery().SetNullMap(new byte[(CurrentQuery().FieldCount()+7)/8]);
		CurrentQuery().SetValues(new ArrayList());
		for (int i=0; i<CurrentQuery().FieldCount(); i++) {
			FieldDescriptor newField=new FieldDescriptor();
			newField.Name=Stream().ReadZABString();
			newField.TableOid=Stream().ReadInt();
			newField.ColumnNumber=Stream().ReadShort();
			newField.TypeOid=Stream().ReadInt();
			newField.TypeSize=Stream().ReadShort();
			newField.TypeModifier=Stream().ReadInt();
			newField.FormatCode=Stream().ReadShort();
			// A type OID equal to the connection's PreparedOid maps to data type 17. Every other
			// OID goes through TypeMapper.
			if (Connection()!=null && Connection().PreparedOid()==newField.TypeOid) {
				newField.DataType=17;
			} else {
				newField.DataType=(int)TypeMapper.GetDataType(newField.TypeOid,true);
			}
			// In extended mode the server's format code is replaced: 0 (text) for types TypeMapper
			// says need text, 1 (binary) otherwise. Bind later requests these formats.
			if (!UsesSimpleQuery())
				newField.FormatCode=(short)(TypeMapper.RequiresTextFormat(newField.DataType)?0:1);
			CurrentQuery().Fields()[i]=newField;
		}
	}
	protected override void SendQuery(CommandInfo msg) {
		ChangeState(ExecutionStage.Executing,msg);
		OnUnknownMessage('Q');
		Stream().WriteString(msg.QueryText());
		OnReset();
		Flush();
	}
	protected override PgSqlError ReadError(char msgType) {
		string message=string.Empty;
		Severity severity=Severity.Error;
		// If the first four bytes spell "FATA" rather than a length, the error is a plain text
		// line. Those bytes are put back and the line is split at the first colon into severity
		// and message.
		if (ReadMessageLength()==(('F'<<24)+('A'<<16)+('T'<<8)+('A'))) {
			string[] mm=("FATA"+Stream().ReadZABString()).Split(new char[]{':'},2);
			if (mm.Length==2) {
				severity=PgSqlUtils.StringToSeverity(mm[0].Trim());
				message=mm[1].Trim();
			} else
				message=mm[0].Trim();
			return new PgSqlError(severity,message);
		}
		string code=string.Empty;
		string detail=string.Empty;
		string hint=string.Empty;
		int position=0;
		string where=string.Empty;
		string file=string.Empty;
		int line=0;
		string routine=string.Empty;
		string internalPosition=string.Empty;
		string internalQuery=string.Empty;
		string schemaName=string.Empty;
		string tableName=string.Empty;
		string columnName=string.Empty;
		string dataTypeName=string.Empty;
		string constraintName=string.Empty;
		char c;
		// Fields are type-letter/string pairs ended by a zero byte. Unrecognized letters are read
		// and dropped, and non-numeric 'P' or 'L' values make int.Parse throw.
		while ((c=Stream().ReadByte())!=0) {
			string value=Stream().ReadZABString();
			switch (c) {
				case 'C':
					code=value;
					continue;
				case 'S':
					severity=PgSqlUtils.StringToSeverity(value);
					continue;
				case 'M':
					message=value;
					continue;
				case 'D':
					detail=value;
					continue;
				case 'H':
					hint=value;
					continue;
				case 'P':
					position=int.Parse(value);
					continue;
				case 'W':
					where=value;
					continue;
				case 'F':
					file=value;
					continue;
				case 'L':
					line=int.Parse(value);
					continue;
				case 'R':
					routine=value;
					continue;
				case 'p':
					internalPosition=value;
					continue;
				case 'd':
					dataTypeName=value;
					continue;
				case 'q':
					internalQuery=value;
					continue;
				case 's':
					schemaName=value;
					continue;
				case 't':
					tableName=value;
					continue;
				case 'c':
					columnName=value;
					continue;
				case 'n':
					constraintName=value;
					continue;
			}
		}
		return new PgSqlError(severity,code,message,detail,hint,position,where,file,line,routine,internalPosition,internalQuery,schemaName,tableName,columnName,dataTypeName,constraintName,CurrentQuery()!=null?CurrentQuery().QueryText():string.Empty);
	}
	protected override int ReadFieldLength() {
		return Stream().ReadInt();
	}
	/// <summary>
	/// Writes an 'H' (Flush) message, flushes, and reads responses without closing the exchange
	/// with a Sync.
	/// </summary>
	void Sync() {
		SendFlush();
		Flush();
		SyncResponses(false);
	}
	/// <summary>
	/// Closes the named prepared statement and clears the name, so repeated calls send at most one
	/// Close until a name is set again.
	/// </summary>
	void Write(CommandInfo msg) {
		if (!string.IsNullOrEmpty(msg.StatementName())) {
			Write(GetPrepareName(msg.StatementName()));
			Synchronize(true);
			msg.SetStatementName(string.Empty);
		}
	}
	/// <summary>
	/// Writes one binary format code for all columns when every descriptor is binary or the array
	/// is null. Otherwise it writes one code per column.
	/// </summary>
	void Write(FieldDescriptor[] column_info) {
		bool flag=true;
		if (column_info!=null) {
			for (int i=0; i<column_info.Length; i++) {
				if (column_info[i].FormatCode==0) {
					flag=false;
					break;
				}
			}
		}
		if (flag) {
			Stream().WriteShort(1);
			Stream().WriteShort(1);
		} else {
			if (column_info==null)
				throw new PgSqlException("Error: SendFormatCodes");
			Stream().WriteShort((short)column_info.Length);
			for (int i=0; i<column_info.Length; i++)
				Stream().WriteShort(column_info[i].FormatCode);
		}
	}
	/// <summary>
	/// Consumes a CopyInResponse: the overall format byte and the per-column format codes, which
	/// are read but not kept.
	/// </summary>
	void CopyInResp() {
		ReadMessageLength();
		Stream().ReadByte();
		int column_num=Stream().ReadShort();
		short[] parlist=new short[column_num];
		for (int i=0; i<column_num; i++)
			parlist[i]=Stream().ReadShort();
	}
	/// <summary>
	/// Fills CurrentQuery's parameter descriptors from the OIDs in a ParameterDescription, using
	/// the same mapping rules as row descriptions.
	/// </summary>
	void ParameterDescribe() {
		ReadMessageLength();
		CurrentQuery().SetParameterCount((int)Stream().ReadShort());
		CurrentQuery().SetParameters(new FieldDescriptor[CurrentQuery().ParameterCount()]);
		for (int i=0; i<CurrentQuery().ParameterCount(); i++) {
			CurrentQuery().Parameters()[i]=new FieldDescriptor();
			int tmp=Stream().ReadInt();
			if (Connection()!=null && Connection().PreparedOid()==tmp) {
				CurrentQuery().Parameters()[i].DataType=17;
			} else
				CurrentQuery().Parameters()[i].DataType=(int)TypeMapper.GetDataType(tmp,true);
			if (!UsesSimpleQuery())
				CurrentQuery().Parameters()[i].FormatCode=(short)(TypeMapper.RequiresTextFormat(CurrentQuery().Parameters()[i].DataType)?0:1);
		}
	}
	/// <summary>
	/// Prefixes the statement name. "abc" becomes "PRSTMTabc", and an empty name gives "PRSTMT".
	/// </summary>
	string GetPrepareName(string name) {
		return "PRSTMT"+name;
	}
	void SendFlush() {
		Stream().WriteByte('H');
		Stream().WriteInt(4);
	}
	void Terminate() {
		Stream().WriteByte('S');
		Stream().WriteInt(4);
	}
	/// <summary>
	/// Close message for a statement ('S') rather than a portal.
	/// </summary>
	void Write(string pname) {
		OnUnknownMessage('C');
		Stream().WriteByte('S');
		Stream().WriteString(pname);
		OnReset();
	}
	/// <summary>
	/// Parse with zero declared parameter types, so the server infers them, followed immediately by
	/// a Describe of the same statement. No Sync is sent here.
	/// </summary>
	void Write(string pname, string query) {
		OnUnknownMessage('P');
		Stream().WriteString(pname);
		Stream().WriteString(query);
		Stream().WriteShort((short)0);
		OnReset();
		OnUnknownMessage('D');
		Stream().WriteByte('S');
		Stream().WriteString(pname);
		OnReset();
	}
	/// <summary>
	/// Bind message. Parameter formats come from CurrentQuery's parameter descriptors, and result
	/// formats come from its field descriptors, so a prior Describe must have filled both.
	/// </summary>
	void Bind(CommandInfo msg, byte[][] columns) {
		int numParams=columns==null?0:columns.Length;
		OnUnknownMessage('B');
		Stream().WriteString(GetPortalName(msg.StatementName()));
		Stream().WriteString(GetPrepareName(msg.StatementName()));
		Write(CurrentQuery().Parameters());
		Stream().WriteShort((short)numParams);
		for (int i=0; i<numParams; i++) {
			byte[] val=columns[i];
			if (val!=null) {
				Stream().WriteInt(val.Length);
				Stream().WriteBytes(val);
			} else {
				Stream().WriteInt(-1);
			}
		}
		Write(CurrentQuery().Fields());
		OnReset();
	}
	void Execute(string pname, int num) {
		OnUnknownMessage('E');
		Stream().WriteString(pname);
		Stream().WriteInt(num);
		OnReset();
	}
}
