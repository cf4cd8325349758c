/*
 * Implements ProtocolHandler for protocol version 2.0. Only simple queries are sent: the
 * extended-protocol bind, describe, execute and close steps throw NotSupportedException. Messages
 * carry no length word, so ReadMessageLength returns 0. Each data row begins with a null bitmap:
 * ProcessRowDescription sizes it, and ProcessDataRow and ReadFieldLength read it through the
 * shared fieldsFormats array.
 */
using System;
using System.Collections;

using Devart.Data.PostgreSql;

internal class Protocol20Handler : ProtocolHandler
{
  /// <summary>
  /// Holds one flag per column of the current result, true when that column's bitmap bit was clear
  /// (a null value). ProcessDataRow fills it and ReadFieldLength reads it.
  /// </summary>
  bool[] fieldsFormats;

  public Protocol20Handler(ConnectionContext context) : base(context)
  {
  }

  public override ProtocolVersion GetProtocolVersion()
  {
    return ProtocolVersion.Ver20;
  }

  public override void BindStatement(CommandInfo query)
  {
    throw new NotSupportedException("Supported in 3.0 protocol only");
  }

  public override void DescribeStatement(CommandInfo query)
  {
    throw new NotSupportedException("Supported in 3.0 protocol only");
  }

  public override void ExecuteStatement(CommandInfo query)
  {
    throw new NotSupportedException("Supported in 3.0 protocol only");
  }

  public override void CloseStatement(CommandInfo query)
  {
    throw new NotSupportedException("Supported in 3.0 protocol only");
  }
 
  /// <summary>
  /// Sends a query to the server and waits for a response. 
  /// </summary>
  public override bool TryExecuteSelect(bool noErrors, bool forceThrow)
  {
    try
    {
      CommandInfo query = new CommandInfo(this, @"SELECT 1", true);

      ExecuteQuery(query, true, false, noErrors);
      return true;
    }
    catch
    {
      // Any failure, a server error included, becomes false unless forceThrow asks for the
      // exception. CheckConnection passes false.
      if (forceThrow)
        throw;
      else
        return false;
    }
  }

  public override void ClearQuery(CommandInfo query)
  {
    base.ClearQuery(query);
    SetCurrentQuery(null);
  }

  /// <summary>
  /// Calls a server function by its object id and reads the result into the buffer.
  /// </summary>
  internal override int CallFunction(int objId, byte[][] paramValues, int[] paramOffsets, int[] paramLengths, byte[] buffer, int bufferOffset)
  {
    Stream().g('F');
    Stream().g(" ");

    Stream().i(objId);
    Stream().i(paramValues.Length);

    // A null argument is sent as length -1 with no bytes. The offset and length arrays are
    // optional: a 10-byte value with offset 2 and length 4 sends the 4 bytes starting at index 2,
    // and without the arrays the whole value is sent.
    for (int i = 0; i < paramValues.Length; i++)
    {
      if (paramValues[i] == null)
        Stream().i(-1);
      else
      {
        int offset = 0;
        int len = paramValues[i].Length;

        if (paramOffsets != null)
          offset = paramOffsets[i];

        if (paramLengths != null)
          len = paramLengths[i];

        Stream().i(len);
        Stream().j(paramValues[i], offset, len);
      }
    }

    Flush();

    SyncResponses(true);

    int read = 0;

    bool res = true;

    // The reply loop ends on '0'. Each 'G' copies its result into buffer at bufferOffset, so the
    // returned count is that of the last 'G', or 0 if none came. Any other mark throws.
    while (res)
    {
      char messageType = Stream().j();

      switch (messageType)
      {
        case '0':
          res = false;
          break;

        case 'G':
          read = Stream().h();
          Stream().i(buffer, bufferOffset, read);
          break;

        default:
          throw new PgSqlException(ErrorMessages.a("Unexpected_Server_Response"));
      }
    }

    SyncResponses(true);

    return read;
  }

  protected override void SendCleartextPassword(string password)
  {
    // The length counts four length bytes, the password characters and a terminator, so a
    // six-character password gives 11.
    Stream().i(4 + password.Length + 1);
    Stream().g(password);
    Flush();
  }

  protected override void SendCryptPassword(string password)
  {
    byte[] typeBuf = new byte[2];

    typeBuf[0] = (Byte)Stream().j();
    typeBuf[1] = (Byte)Stream().j();

    String type = System.Text.Encoding.ASCII.GetString(typeBuf, 0, 2);

    string encoded = PasswordEncoder.a(type, password);

    Stream().i(4 + encoded.Length + 1);
    Stream().g(encoded);
    Flush();
  }

  /// <summary>
  /// The four bytes that follow the request feed ComputeMd5Hash, which returns the whole
  /// length-prefixed reply.
  /// </summary>
  protected override void SendMd5Password(string user, string password)
  {
    byte[] typeBuf = new byte[4];

    typeBuf[0] = (Byte)Stream().j();
    typeBuf[1] = (Byte)Stream().j();
    typeBuf[2] = (Byte)Stream().j();
    typeBuf[3] = (Byte)Stream().j();

    byte[] res = ComputeMd5Hash(user, password, typeBuf);
    Stream().h(res);
    Flush();
  }

  protected override void SendGssToken(byte[] token)
  {
    Stream().i(4 + token.Length);
    Stream().h(token);
    Flush();
  }

  protected override void SendStartupMessage(string database, string user)
  {
    Stream().i(296);
    Stream().i(131072);
    Stream().g(database, 64);
    Stream().g(user, 32);
    Stream().g(String.Empty, 64);
    Stream().g(String.Empty, 64);
    Stream().g(String.Empty, 64);
    Flush();
  }

  protected override bool ProcessMessage(char messageType, bool skipValues, bool onlyRead)
  {
    switch (messageType)
    {
      case 'I': //EmptyQueryResponse
        Stream().i();
        return false;

      // 'P' is handled here without ending the read; every other type goes to the base class.
      case 'P':
        Stream().l();
        return true;
    }
    return base.ProcessMessage(messageType, skipValues, onlyRead);
  }

  protected override int ReadMessageLength()
  {
    return 0;
  }

  protected override void ProcessNotification()
  {
    int processId = Stream().h();
    String condition = Stream().l();
    Connection().j(processId, condition, String.Empty);
  }

  /// <summary>
  /// Bits run from the high bit of each bitmap byte down: field 0 uses mask 128 of byte 0, field 7
  /// uses mask 1, and field 8 uses mask 128 of byte 1.
  /// </summary>
  protected override bool ProcessDataRow(bool skipValues)
  {
    Stream().g(CurrentQuery().av());

    int mask = 128;
    int idx = 0;

    // In this branch only the null flags and remainingFieldCount are prepared, for streaming
    // through ReadNextField. Returning false stops the read loop with the values still unread.
    if (CurrentQuery().ao())
    {
      remainingFieldCount = CurrentQuery().y();
  
      fieldsFormats = new bool[CurrentQuery().y()];

      for (int i = 0; i < CurrentQuery().y(); i++)
      {
        fieldsFormats[i] = ((CurrentQuery().av()[idx] & mask) == 0);

        mask = mask >> 1;
        if (mask == 0)
        {
          idx++;
          mask = 128;
        }
      }

      return false;
    }
    
    for (int i = 0; i < CurrentQuery().y(); i++)
    {
      bool isnull = ((CurrentQuery().av()[idx] & mask) == 0);

      mask = mask >> 1;
      if (mask == 0)
      {
        idx++;
        mask = 128;
      }

      // Null fields add a null entry even when skipValues is set. Non-null values are always read
      // in full but stored only when skipValues is false; their length is reduced by 4 and floored
      // at 0.
      if (isnull)
        CurrentQuery().au().Add(null);
      else
      {
        int datalen = Stream().h() - 4;

        if (datalen < 0)
          datalen = 0;   

        byte[] data = Stream().h(datalen);

        if (!skipValues)
          CurrentQuery().au().Add(data);
      }
    }
    
    return true;
  }

  protected override void ProcessRowDescription()
  {
    int fieldsCount = Stream().i();
    FieldDescriptor[] fieldsMetadata = new FieldDescriptor[fieldsCount];

    for (int i = 0; i < fieldsCount; i++)
    {
      FieldDescriptor fieldMetadata = new FieldDescriptor();
      fieldMetadata.a = Stream().l(); /// name
      fieldMetadata.e = Stream().h(); /// oid	
      fieldMetadata.f = Stream().i(); /// len	

      fieldMetadata.g = Stream().h(); /// typmod

      // When the column's type oid equals the value taken from the connection, type code 17 is
      // used; otherwise TypeMapper supplies the code.
      if (Connection() != null && Connection().ar() == fieldMetadata.e)
        fieldMetadata.d = 17;
      else
        fieldMetadata.d = (int)TypeMapper.a(fieldMetadata.e, true);

      fieldsMetadata[i] = fieldMetadata;
    }

    CurrentQuery().u(fieldsCount);
    CurrentQuery().s(fieldsMetadata);

    // The bitmap has one bit per column, rounded up: 10 columns need (10 + 7) / 8 = 2 bytes.
    CurrentQuery().s(new byte[(fieldsCount + 7) / 8]);

    CurrentQuery().s(new ArrayList());
  }

  protected override void SendQuery(CommandInfo query)
  {
    ChangeState(ExecutionStage.i, query);
    Stream().g('Q');
    Stream().g(query.ac());
    Flush();
  }

  protected override PgSqlError ReadError(char messageType)
  {
    Severity severity = Severity.Error;
    String message = Stream().l();

    // Splits only at the first colon: "ERROR: bad value: x" takes its severity from ERROR and
    // keeps "bad value: x" as the message. Without a colon, the whole trimmed text is kept with
    // Error severity.
    String[] parts = message.Split(new char[] { ':' }, 2);

    if (parts.Length == 2)
    {
      severity = PgSqlUtils.StringToSeverity(parts[0].Trim());
      message = parts[1].Trim();
    }
    else
      message = parts[0].Trim();

    return new PgSqlError(severity, message);
  }

  protected override int ReadFieldLength()
  {
    int len;

    // The index counts fields already started: with 5 fields and 5 remaining it is 0, because
    // ReadNextField decrements only after this call. Null fields give -1; others give their length
    // less 4, floored at 0.
    if (fieldsFormats[CurrentQuery().y() - remainingFieldCount])
      len = -1;
    else
    {
      len = Stream().h() - 4;
      if (len < 0)
        len = 0;
    }

    return len;
  }
}
