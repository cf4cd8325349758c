/*
 * Base class for one PostgreSQL protocol session; subclasses supply the version-specific message
 * formats. Connect opens the socket, sends the startup message, authenticates with SSL-mode
 * fallbacks, then reads backend key data. Queries go out through SendQuery. ReadMessages consumes
 * the replies, passing each message mark to ProcessMessage until a handler returns false, and
 * delivers held notices and errors only after the loop. Subclasses share currentQuery and state,
 * which change through ChangeState. Rows read field by field are walked by ReadNextField,
 * ReadBytes and SkipBytes using remainingFieldCount and remainingFieldBytes.
 */
using System;
using System.Text;
using System.Net;
using System.Security.Cryptography;

using System.Collections;

using Devart.Data.PostgreSql;

internal abstract class ProtocolHandler 
{
  private ProtocolSocket socket;
  private ConnectionContext connection;

  private ExecutionStage state;
  /// <summary>
  /// Set when an 'E' message is read and thrown by ReadMessages after its loop, so the rest of the
  /// reply is consumed first.
  /// </summary>
  private PgSqlException pendingException;
  private CommandInfo currentQuery;
  /// <summary>
  /// Filled from the 'K' message during Connect and sent by SendCancelRequest.
  /// </summary>
  private int backendProcessId = 0;
  private int backendSecretKey = 0;

  private string host;
  private int port;
  private SslOptions sslOptions;
  private Devart.Common.ProxyOptions proxyOptions;

  protected const int MaxBufferSize = 131072;
  protected const int ExtendedBufferSize = 196608;

  /// <summary>
  /// Bytes of the current field not yet read or skipped.
  /// </summary>
  private int remainingFieldBytes = 0;

  /// <summary>
  /// Fields of the current row whose length has not been read yet; ReadNextField returns -2 once
  /// this reaches 0.
  /// </summary>
  protected int remainingFieldCount = 0;

  /// <summary>
  /// Notices held until ReadMessages finishes its loop, then passed to the connection and cleared.
  /// </summary>
  private PgSqlErrorCollection pendingNotices = new PgSqlErrorCollection();
  protected ArrayList notices = new ArrayList();

  public ProtocolHandler(ConnectionContext context)
  {
    connection = context;
  }

  public virtual ProtocolVersion GetProtocolVersion()
  {
    return ProtocolVersion.Undefined;
  }

  public ConnectionContext Connection()
  {
    return connection;
  }

  public CommandInfo CurrentQuery()
  {
    return currentQuery;
  }

  public void SetCurrentQuery(CommandInfo query)
  {
    currentQuery = query;
  }

  /// <summary>
  /// The current query decides; with none, only version 2.0 counts as simple-query mode.
  /// </summary>
  public bool UsesSimpleQuery()
  {
    if (CurrentQuery() != null)
      return CurrentQuery().am();
    return GetProtocolVersion() == ProtocolVersion.Ver20;
  }

  public ExecutionStage State()
  {
    return state;
  }

  public void SetState(ExecutionStage stage)
  {
    state = stage;
  }

  /// <summary>
  /// Seconds map to milliseconds on the socket: SetSocketTimeout(30) passes 30000, and this getter
  /// returns 30 for it. Before a socket exists, the getter returns 0 and the setter does nothing.
  /// </summary>
  public int SocketTimeout()
  {
    if (Stream() == null)
      return 0;
    else
      return Stream().t() / 1000;
  }

  public void SetSocketTimeout(int seconds)
  {
    if (Stream() != null)
      Stream().j(seconds * 1000);
  }

  public ProtocolSocket Stream()
  {
    return socket;
  }

  public System.Text.Encoding Encoding()
  {
    if (socket != null)
      return socket.r();
    else
      return TextEncodings.DefaultEncoding();
  }

  /// <summary>
  /// Passes forceThrow false, so in Protocol20Handler a failed SELECT 1 gives false instead of an
  /// exception.
  /// </summary>
  public bool CheckConnection(bool noErrors)
  {
    return TryExecuteSelect(noErrors, false);
  }

  public virtual void OnConnectionOpened()
  {
  }

  /// <summary>
  /// Host, port and options are kept for SendCancelRequest. Only the Require and Prefer modes start
  /// with SSL.
  /// </summary>
  public void Connect(string host, int port, int connectionTimeout, string database, string user, string password, bool integratedSecurity, SslOptions sslOptions, Devart.Common.ProxyOptions proxyOptions, int socketParameter)
  {
    this.host = host;
    this.port = port;
    this.sslOptions = sslOptions;
    this.proxyOptions = proxyOptions;

    if (sslOptions.SslMode == SslMode.Require || sslOptions.SslMode == SslMode.Prefer)
      socket = new ProtocolSocket(host, port, connectionTimeout, sslOptions, proxyOptions, socketParameter);
    else
      socket = new ProtocolSocket(host, port, connectionTimeout, null, proxyOptions, socketParameter);

    SendStartupMessage(database, user);

    try
    {
      Authenticate(user, password, integratedSecurity);
    }
    catch (Exception E)
    {
      // Only a PgSqlException from the first attempt leads to one retry with the same SSL choice;
      // other exceptions propagate.
      try
      {
        if (E is PgSqlException)
        {
          if (sslOptions.SslMode == SslMode.Require || sslOptions.SslMode == SslMode.Prefer)
          {
            socket = new ProtocolSocket(host, port, connectionTimeout, sslOptions, proxyOptions, socketParameter);
          }
          else
          {
            socket = new ProtocolSocket(host, port, TextEncodings.DefaultEncoding(), connectionTimeout, null, proxyOptions, socketParameter);
          }

          SendStartupMessage(database, user);
          Authenticate(user, password, integratedSecurity);
        }
        else
          throw;
      }
      catch (PgSqlException E2)
      {
        // If the retry also fails, Disable rethrows, Allow tries once more with SSL and wraps any
        // failure, Prefer tries without SSL, and any other mode wraps the error.
        if (sslOptions.SslMode != SslMode.Disable)
        {
          if (sslOptions.SslMode == SslMode.Allow)
          {
            socket = new ProtocolSocket(host, port, connectionTimeout, sslOptions, proxyOptions, socketParameter);
            try
            {
              SendStartupMessage(database, user);
              Authenticate(user, password, integratedSecurity);
            }
            catch (PgSqlException E1)
            {
              throw new PgSqlException(ErrorMessages.a("AuthenticationFailedInSslMode"), E1);
            }
          }
          else if (sslOptions.SslMode == SslMode.Prefer)
          {
            socket = new ProtocolSocket(host, port, connectionTimeout, null, proxyOptions, socketParameter);
            SendStartupMessage(database, user);
            Authenticate(user, password, integratedSecurity);
          }
          else
            throw new PgSqlException(ErrorMessages.a("AuthenticationFailedInSslMode"), E2);
        }
        else
          throw;
      }
    }

    // The rest runs only when authentication reached the state set by auth code 0.
    if (State() != ExecutionStage.d)
      return;

    socket.g(TextEncodings.DefaultEncoding());
    // With useTargetMark false, this reads until a 'K' message has been processed. The next call,
    // with useTargetMark true, keeps reading while messages are 'N' and stops after the first
    // other one.
    ReadMessages(false, false, 'K', false);

    ReadMessages(false, false, 'N', true);
  }

  /// <summary>
  /// Sends a terminate message to the server.
  /// </summary>
  public void SendTerminate()
  {
    Stream().g('X');
    Stream().i(4);
    Flush();
  }

  /// <summary>
  /// Loops until the server reports auth code 0, sending the matching reply for each other accepted
  /// code. An 'E' message throws at once.
  /// </summary>
  public void Authenticate(string user, string password, bool integratedSecurity)
  {
    char type;
    int authstat = 0;
    ChangeState(ExecutionStage.c, null);

    GssAuthenticator gssapi = null;

    do
    {
      type = Stream().j();

      switch (type)
      {
        case 'E':
          throw new PgSqlException(ReadError(type));

        case 'R':
          {
            int readLen = ReadMessageLength();
            authstat = Stream().h();

            switch (authstat)
            {
              case 0: /// got authentication ok

                ChangeState(ExecutionStage.d, null);
                break;

              case 3: //cleartext
                SendCleartextPassword(password);
                break;

              case 4: //crypt
                SendCryptPassword(password);
                break;

              case 5: //md5			
                SendMd5Password(user, password);
                break;

              case 7: //GSS
              case 9: //SSPI
                // For GSS (code 7), the host name serves as the service name.
                if (integratedSecurity)
                {
                  string spn;

                  if (authstat == 7)
                    spn = host;
                  else
                    spn = socket.v().Address.ToString();

                  gssapi = new GssAuthenticator(spn, "POSTGRES", authstat == 7);
                  SendGssToken(gssapi.a(null));
                }
                else
                  throw new Exception("To use SSPI authentication for connection, set IntegratedSecurity in connection string to True.");
                break;

              case 8:
                if (gssapi != null)
                {
                  // The server token length is the message length less 8. An empty client reply
                  // sends nothing and continues, so the loop reads the next message because
                  // authstat is still 8.
                  int serverTokenLength = readLen - 8;
                  byte[] serverToken = socket.h(serverTokenLength);

                  byte[] clientToken = gssapi.a(serverToken);

                  if (clientToken.Length == 0)
                    continue;

                  SendGssToken(clientToken);
                }
                else
                  throw new InvalidOperationException("AuthenticationGSSContinue");
                break;

              case 1: // kerberosV4
              case 2: // kerberosV5
              case 6: // scm
                throw new PgSqlException(ErrorMessages.a("Auth_Method_NotSupported"));

              default:
                throw new PgSqlException(ErrorMessages.a("Unexpected_Auth_Method"));
            }
          }
          break;

        default:
          throw new PgSqlException(ErrorMessages.a("Unexpected_Server_Response"));
      }

    } while (authstat != 0);
  }

  public void Execute(CommandInfo query, bool readInitial)
  {
    ExecuteAndSync(query, readInitial, false);
  }

  public void ExecuteAndSync(CommandInfo query, bool readInitial, bool overWS)
  {
    ExecuteQuery(query, readInitial, overWS, false);
  }

  /// <summary>
  /// With noSync true, the reply is left unread for the caller.
  /// </summary>
  public void ExecuteQuery(CommandInfo query, bool readInitial, bool overWS, bool noSync)
  {
    Stream().g(false);

    SendQuery(query);
    if (!noSync)
      SyncResponses(overWS);
  }

  /// <summary>
  /// Receives an answer to a query from the server.
  /// </summary>
  public void SyncResponses(bool skipValues)
  {
    ReadResponses(skipValues, false);
  }

  public void ReadResponses(bool skipValues, bool onlyRead)
  {
    ReadMessages(skipValues, onlyRead, '\0', false);
  }

  /// <summary>
  /// Receives an answer to a query from the server.
  /// </summary>
  public void ReadMessages(bool skipValues, bool onlyRead, char targetMark, bool useTargetMark)
  {
    char messageType = 'ɕ';
    if (useTargetMark)
    {
      messageType = targetMark;
    }
    if (!onlyRead)
    {
      Flush();
    }
    // Parses as (targetMark == messageType) == useTargetMark. With useTargetMark false, it holds
    // until a message of type targetMark is read, as with 'K' in Connect, and never fails for the
    // null char used by ReadResponses. With useTargetMark true, it holds while messages equal
    // targetMark. onlyRead skips both this test and the Flush. A ProcessMessage result of false
    // always ends the loop.
    while (onlyRead || targetMark == messageType == useTargetMark)
    {
      messageType = Stream().j();

      bool result = ProcessMessage(messageType, skipValues, onlyRead);

      if (result == false)
        break;
    }
    
    // Notices are cleared even if delivery throws, and the pending exception is cleared as it
    // propagates, so the next read starts clean.
    if (pendingNotices != null && pendingNotices.Count > 0)
    {
      try
      {
        Connection().j(pendingNotices);
      }
      finally
      {
        pendingNotices.Clear();
      }
    }

    if (pendingException != null)
    {
      try
      {
        throw pendingException;
      }
      finally
      {
        pendingException = null;
      }
    }
  }
	
  /// <summary>
  /// Resets the execution state.
  /// </summary>
  public virtual void ClearQuery(CommandInfo query)
  {
    ChangeState(ExecutionStage.a, null);
  }

  /// <summary>
  /// The cancel travels on a new connection carrying the process id and secret key from 'K'. SSL
  /// options are passed only when socket.u() is true. The finally part runs even if sending fails.
  /// </summary>
  public void SendCancelRequest()
  {
    SslOptions newsslo = socket.u() ? sslOptions : null;
    ProtocolSocket cancelSocket = new ProtocolSocket( host, port, SocketTimeout(), newsslo, proxyOptions, 0);

    try
    {
      cancelSocket.i(16); // packet length
      cancelSocket.i(80877102); // cancel request code
      cancelSocket.i(backendProcessId);
      cancelSocket.i(backendSecretKey);
      cancelSocket.m();
    }
    finally
    {
      cancelSocket.g();
      if (currentQuery != null)
        currentQuery.v(true);
    }
  }

  public void AddNotice(string notice)
  {
    lock (notices)
    {
      notices.Add(notice);
    }
  }

  /// <summary>
  /// Flushes the output buffer. 
  /// </summary>
  public void Flush()
  {
    Stream().m();
  }

  /// <summary>
  /// Returns at most what is left of the current field: with 10 bytes left, a count of 4 reads 4
  /// and leaves 6. A finished field or a zero count reads nothing and returns 0.
  /// </summary>
  public int ReadBytes(byte[] buffer, int offset, int count, out int remaining)
  {
    if (remainingFieldBytes == 0 || count == 0)
    {
      remaining = remainingFieldBytes;
      return 0;
    }
    else
    {
      int read_size = Math.Min(count, remainingFieldBytes);
      Stream().i(buffer, offset, read_size);
      remainingFieldBytes -= read_size;
      remaining = remainingFieldBytes;
      return read_size;
    }
  }

  /// <summary>
  /// Same bounds as ReadBytes, but the bytes are discarded.
  /// </summary>
  public int SkipBytes(int count)
  {
    if (remainingFieldBytes == 0 || count == 0)
      return 0;
    else
    {
      int readSize = Math.Min(remainingFieldBytes, count);
      Stream().h(readSize);
      remainingFieldBytes -= readSize;
      return readSize;
    }
  }

  /// <summary>
  /// Any unread part of the previous field is skipped first. Returns -2 after the last field, and
  /// otherwise the next field's length, which Protocol20Handler reports as -1 for null.
  /// </summary>
  public int ReadNextField()
  {
    if (remainingFieldBytes > 0)
      SkipRemainingBytes();

    if (remainingFieldCount == 0)
      return -2;
    else
    {
      remainingFieldBytes = ReadFieldLength();
      --remainingFieldCount;
      return remainingFieldBytes;
    }
  }

  /// <summary>
  /// Reads and then discards all remaining bytes of the current data value.  
  /// </summary>
  public int SkipRemainingBytes()
  {
    if (remainingFieldBytes > 0)
    {
      Stream().h(remainingFieldBytes);
      remainingFieldBytes = 0;
    }
    return remainingFieldBytes;
  }

  /// <summary>
  /// Reads and then discards all remaining fields of the current row.
  /// </summary>
  public void SkipRemainingFields()
  {
    while (ReadNextField() != -2)
    {
    }
  }

  protected virtual void OnUnknownMessage(char messageType)
  {
  }

  protected virtual void OnReset()
  {
  }

  /// <summary>
  /// Hashes the password bytes followed by the user bytes and turns the result into lowercase hex.
  /// It then hashes that hex text followed by the salt and prefixes the new hex string with md5.
  /// The returned array starts with its own total length in network byte order and ends with one
  /// zero byte, so a 35-byte token gives 35 + 4 + 1 = 40.
  /// </summary>
  protected byte[] ComputeMd5Hash(string user, string password, byte[] salt)
  {
    HashAlgorithm md5 = HashFactory.a();

    byte[] varPass = new byte[Stream().r().GetByteCount(user) + Stream().r().GetByteCount(password)];
    Stream().r().GetBytes(password, 0, password.Length, varPass, 0);
    Stream().r().GetBytes(user, 0, user.Length, varPass, Stream().r().GetByteCount(password));
    byte[] resByte = md5.ComputeHash(varPass);

    StringBuilder sb = new StringBuilder();
    for (int x = 0; x < resByte.Length; x++)
      sb.Append(resByte[x].ToString("x2"));

    byte[] dataWithSalt = new byte[Stream().r().GetByteCount(sb.ToString()) + salt.Length];
    Stream().r().GetBytes(sb.ToString(), 0, sb.Length, dataWithSalt, 0);
    Buffer.BlockCopy(salt, 0, dataWithSalt, Stream().r().GetByteCount(sb.ToString()), salt.Length);

    resByte = md5.ComputeHash(dataWithSalt);

    sb = new StringBuilder();
    for (int x = 0; x < resByte.Length; x++)
      sb.Append(resByte[x].ToString("x2"));

    string md5token = "md5" + sb.ToString();

    byte[] data = new byte[Stream().r().GetByteCount(md5token) + 4 + 1];
    Buffer.BlockCopy(BitConverter.GetBytes(IPAddress.HostToNetworkOrder(data.Length)), 0, data, 0, 4);
    Stream().r().GetBytes(md5token, 0, md5token.Length, data, 4);

    return data;
  }

  protected virtual bool ProcessMessage(char messageType, bool skipValues, bool onlyRead)
  {
    switch (messageType)
    {
      // Kept for SendCancelRequest.
      case 'K': // backend key data
        backendProcessId = Stream().h();
        backendSecretKey = Stream().h();
        return true;

      case 'A': //notification
        ProcessNotification();
        return true;

      // Notices go to the connection at once or wait in pendingNotices until ReadMessages ends,
      // depending on the check made through Connection().
      case 'N':
        PgSqlError error1 = ReadError(messageType);

        if (Connection() != null && !Connection().av().bw())
        {
          Connection().j(new PgSqlErrorCollection { error1 });
        }
        else
          pendingNotices.Add(error1);
        return true;

      case 'E':
        pendingException = new PgSqlException(ReadError(messageType));
        // In the extended mode an error usually ends the read at once; otherwise the loop continues
        // unless the error is fatal.
        if (!UsesSimpleQuery() && currentQuery != null && !currentQuery.ah())
          if (!(currentQuery.an() && currentQuery.a2() == 0 && currentQuery.w() > -1))
            return false;

        // A non-fatal error lets the loop read on to the end of the reply; a fatal one returns
        // false.
        return !PgSqlUtils.IsFatalError(pendingException);

      case 'S': //ParameterStatus
        Stream().l();
        Stream().l();
        return true;

      // Ready-for-query ends the loop; ChangeState with this stage also clears currentQuery.
      case 'Z':
        ChangeState(ExecutionStage.f, null);
        return false;

      case 'T':
        ProcessRowDescription();
        return true;

      case 'D':
        return ProcessDataRow(skipValues);

      case 'C':
        ProcessCommandComplete();
        return true;
      case 'n':// NoData
        Stream().h();
        return true;
      case 'I':// Empty Query
        return false;
      case 's':// PortalSuspended
        Stream().h();
        ChangeState(ExecutionStage.j, CurrentQuery());
        CurrentQuery().ab(true);
        return false;
      case 'G':// CopyIn
        ChangeState(ExecutionStage.m, null);
        return false;
      case 'V':// CopyOut
        ChangeState(ExecutionStage.l, null);
        return false;
      case 'B':
        throw new PgSqlException(ErrorMessages.a("Bin_Fetch_Not_Supported"));
      default:
        throw new PgSqlException(ErrorMessages.a("Unexpected_Server_Response"));
    }
  }

  /// <summary>
  /// Only stages g, i and f replace currentQuery, and a null query clears it. SendQuery uses i to
  /// make its query current, and a 'Z' message uses f to drop it.
  /// </summary>
  protected void ChangeState(ExecutionStage stage, CommandInfo query)
  {
    state = stage;

    switch (stage)
    {
      case ExecutionStage.g:
      case ExecutionStage.i:
      case ExecutionStage.f:
        SetCurrentQuery(query);
        break;
    }
  }

  /// <summary>
  /// The row count follows the last space: "UPDATE 3" gives 3. For INSERT, the text between the
  /// first and last space is parsed too, so "INSERT 0 5" gives 5 and 0; long.Parse accepts the
  /// trailing space. A non-numeric part becomes a PgSqlException.
  /// </summary>
  private void ProcessCommandComplete()
  {
    ReadMessageLength();

    string cmdStatus = Stream().l();

    try
    {
      if (cmdStatus.StartsWith("INSERT") || cmdStatus.StartsWith("UPDATE") || cmdStatus.StartsWith("DELETE") || cmdStatus.StartsWith("MOVE"))
        CurrentQuery().t(int.Parse(cmdStatus.Substring(1 + cmdStatus.LastIndexOf(' '))));

      if (cmdStatus.StartsWith("INSERT"))
        CurrentQuery().s(long.Parse(cmdStatus.Substring(1 + cmdStatus.IndexOf(' '), cmdStatus.LastIndexOf(' ') - cmdStatus.IndexOf(' '))));
    }
    catch (FormatException E)
    {
      throw new PgSqlException(String.Format(ErrorMessages.a("Invald_Update_Status"), cmdStatus), E);
    }
  }

  public abstract void BindStatement(CommandInfo query);

  public abstract void DescribeStatement(CommandInfo query);

  public abstract void ExecuteStatement(CommandInfo query);

  public abstract void CloseStatement(CommandInfo query);

  public abstract bool TryExecuteSelect(bool noErrors, bool forceThrow);

  protected abstract int ReadFieldLength();

  internal abstract int CallFunction(int objId, byte[][] paramValues, int[] paramOffsets, int[] paramLengths, byte[] buffer, int bufferOffset);

  protected abstract void SendCleartextPassword(string password);

  protected abstract void SendCryptPassword(string password);

  protected abstract void SendMd5Password(string user, string password);

  protected abstract void SendGssToken(byte[] token);

  protected abstract void SendStartupMessage(string database, string user);

  protected abstract int ReadMessageLength();

  protected abstract void ProcessNotification();

  protected abstract bool ProcessDataRow(bool skipValues);

  protected abstract void ProcessRowDescription();

  protected abstract void SendQuery(CommandInfo query);

  protected abstract PgSqlError ReadError(char messageType);
}
