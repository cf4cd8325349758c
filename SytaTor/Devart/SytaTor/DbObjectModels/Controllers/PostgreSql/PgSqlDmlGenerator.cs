/*
 * Turns row values into PostgreSQL literal text and wraps compared columns in SQL expressions.
 * FormatValue chooses a literal form from the column's conversion type: array types go to
 * FormatArrayValue, floating values first pass TryWriteInfinityNanValue, and byte data is streamed
 * in 4096-byte chunks as hex passed to decode. FormatColumn escapes a column name and, only when
 * no clause type is set, wraps it in ROUND or RTRIM as the options ask. The Amazon Redshift server
 * property suppresses the E string prefix for text values, and UseFromOnly switches the FROM
 * clause to FROM ONLY.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels.PostgreSql;
using Devart.Shell.Common.Utils;
using Devart.Data.PostgreSql;
using Devart.SytaTor.Utils;
using Devart.Shell;

namespace Devart.SytaTor.DbObjectModels.Controllers.PostgreSql
{
  public class PgSqlDmlGenerator : DmlGenerator
  {
    /// <summary>
    /// Returned by ClearDays for any span whose Days part is 1, since a PostgreSQL time value
    /// accepts 24:00:00 but not a day count.
    /// </summary>
    public const string OneDayTime = "24:00:00";

    /// <summary>
    /// Initialize new <see cref="PgSqlDmlGenerator"/>.
    /// </summary>
    /// <param name="container">IocContainer.</param>
    public PgSqlDmlGenerator(IIocContainer container)
      : base(container)
    {
      // Built from the same container; FormatColumn uses it to look up a column type's categories.
      pgSqlDataTypeHelper = new PgSqlDataTypeHelper(container);
      // Plain FROM is used unless a caller turns this on.
      UseFromOnly = false;
    }

    private PgSqlDataTypeHelper pgSqlDataTypeHelper;
    private bool useFromOnly;
    public bool UseFromOnly
    {
      get { return useFromOnly; }
      set { useFromOnly = value; }
    }

    protected override string FromFormat
    {
      get
      {
        if (UseFromOnly)
        {
          // FROM ONLY reads rows of the named table alone, leaving out rows of tables that inherit
          // from it.
          return " FROM ONLY {0}";
        }
        return base.FromFormat;
      }
    }

    protected override void FormatValue(OutputProvider output, DmlParameters dmlParams, DmlColumnInfo dmlColumn, object value)
    {
      // Null is written as the unquoted keyword before the type is looked at, so no case below
      // ever sees null.
      if (MiscUtils.IsNull(value))
      {
        output.Write("null");
        return;
      }
      if (dmlColumn.IsAlreadyFormatted)
      {
        // A preformatted value must already be a string; it is cast and written with no quoting or
        // escaping.
        output.Write((string)value);
        return;
      }

      string strValue;
      string convType = dmlColumn.ConvertType;      
      // Array types are handled first because the switch below matches only scalar type names.
      if (PgSqlDataTypeHelper.TypeIsArray(convType))
      {
        FormatArrayValue(output, value, dmlColumn, dmlParams.ServerInformation);
        return;
      }
      switch (convType)
      {
        case "integer":
        case "bigint":
        case "smallint":
        case "serial":
        case "bigserial":
          output.Write(value.ToString());
          break;

        case "bytea":
          // ConvertToStream accepts only a Stream or a byte array and throws ArgumentException for
          // anything else.
          WriteBlob(output, ConvertToStream(value));
          break;

        case "boolean":
          // A bool becomes the bare keyword true or false; any other value is written as quoted
          // escaped text, for example 't'.
          if (value is bool)
          {
            output.Write((bool)value ? "true" : "false");
          }
          else
          {
            WriteString(output, value.ToString(), true);
          }
          break;

        case "real":
        case "double precision":
        case "numeric":
          // NaN and infinities are written by the helper as quoted words; the formatting below
          // runs only for finite or non-floating values.
          if (!TryWriteInfinityNanValue(output, value))
          {
            if (convType == "double precision" && value is double)
            {
              // The round-trip form keeps every significant digit of a double, for example 0.1
              // stays "0.1".
              strValue = ConvertDoubleToString((double)value);
            }
            else
            {
              IFormattable formattableValue = value as IFormattable;
              if (formattableValue == null)
              {
                // Without IFormattable the value's own text is used with commas turned into
                // points, for example "3,5" becomes "3.5".
                strValue = value.ToString().Replace(',', '.');
              }
              else
              {
                if (dmlColumn.ColumnScale > 0)
                {
                  // The difference is null only when the precision is null, since a scale above
                  // zero is already known to be set.
                  System.Nullable<int> intScaleDiff = dmlColumn.ColumnPrecision - dmlColumn.ColumnScale;
                  if (intScaleDiff != null)
                  {
                    // For precision 10 and scale 2 the difference is 8, giving the pattern
                    // "#######0.##"; 12.5 then prints as "12.5", since '#' drops trailing zeros.
                    StringBuilder format = new StringBuilder(dmlColumn.ColumnPrecision.Value);
                    format.Append('#', Math.Max(0, (int)intScaleDiff - 1))
                          .Append('0')
                          .Append('.')
                          .Append('#', dmlColumn.ColumnScale.Value);
                    strValue = formattableValue.ToString(format.ToString(), CultureInfo.InvariantCulture);
                  }
                  else
                  {
                    // With no known precision the general format in the invariant culture is used.
                    strValue = formattableValue.ToString("G", CultureInfo.InvariantCulture);
                  }
                }
                else
                {
                  // A scale of zero or unset also falls back to the general format, so no fixed
                  // digit count is forced.
                  strValue = formattableValue.ToString("G", CultureInfo.InvariantCulture);
                }
              }              
            }            
            output.Write(strValue);

            // Only finite real values get a cast suffix, for example 1.5::REAL.
            if (convType == "real")
            {
              string strConvertType = GetConvertType(convType);              
              output.Write(strConvertType);
            }
          }
          break;

        case "character":
        case "character varying":
        case "\"char\"":
        case "text":
        case "name":
        case "xml":
        // A type not named here (json, an enum, a range, a domain) is written as quoted text,
        // which PostgreSQL reads as the column's type.
        default:
          // The E prefix makes PostgreSQL read backslash escapes in the string; it is also written
          // when no server information is given.
          if (dmlParams.ServerInformation == null || !(bool)dmlParams.ServerInformation.GetProperty("IsAmazonRedshift"))
          {
            output.Write("E");
          }
          WriteString(output, value, true);
          break;

        case "cidr":
        case "inet":
        case "macaddr":
          // Network address values are quoted but not escaped.
          WriteString(output, value.ToString());
          break;

        case "point":
        case "line":
        case "lseg":
        case "box":
        case "path":
        case "polygon":
        case "circle":
          // Geometric values are quoted and escaped but get no E prefix.
          WriteString(output, value.ToString(), true);
          break;

        case "date":
        case "timestamp without time zone":
        case "timestamp with time zone":
          // The value must be a PgSqlTimeStamp; any other runtime type makes the cast throw
          // InvalidCastException.
          WriteString(output, ConvertFormat((PgSqlTimeStamp)value, convType));
          break;

        case "time without time zone":
          WriteString(output, ((PgSqlTime)value).ToString("HH24:MI:SS.MS"));
          break;

        case "time with time zone":
          WriteString(output, ((PgSqlTime)value).ToString("HH24:MI:SS.MSTZ"));
          break;

        case "interval":
          WriteString(output, value.ToString(), true);
          break;

        case "money":
          // A conditional column gets the money cast, so "-5,20" becomes "(-5.20)::MONEY";
          // otherwise the bare number "-5.20" is written, unquoted in both cases.
          strValue = GenerateMoneyValue(value.ToString(), convType, dmlColumn.IsConditional);
          output.Write(strValue);
          break;

        case "uuid":
          WriteString(output, value.ToString());
          break;

        case "bit":
        case "bit varying":
          // Bit values are written as quoted escaped text, with a BitArray converted to text
          // first.
          WriteBitString(output, value);
          break;
      }
    }

    protected override string FormatColumn(DmlColumnInfo dmlColumn)
    {
      // Inside any clause type other than None only the escaped name is returned, so the wrapping
      // below applies outside clauses.
      string escapedName = NameConverter.Validate(base.FormatColumn(dmlColumn), ValidateOptions.IsColumn);      
      if (base.ClauseType != ClauseType.None)
        return escapedName;
      string result = escapedName;
      if (Options == null)
        return result;
      // A column type with no known categories is compared as it is.
      IEnumerable<string> typeCategories = pgSqlDataTypeHelper.GetCategories(dmlColumn.ColumnType);
      if (typeCategories == null)
        return result;

      // Rounding is tried before trimming, so a column gets at most one wrapper.
      if (Options.IsOptionSupported("RoundFloatTypes") 
        && (bool)Options.GetValue("RoundFloatTypes") 
        && typeCategories.Contains("FloatCategory"))
      {
        result = WrapWithRound(dmlColumn, escapedName);
      }
      else if (Options.IsOptionSupported("IgnoreTrailingSpaces")
        && (bool)Options.GetValue("IgnoreTrailingSpaces")
        && (typeCategories.Contains("StringCategory") || typeCategories.Contains("TextCategory")))
      {
        // Removes trailing spaces, tabs, line feeds and carriage returns. RTRIM takes text, which
        // a uuid, json, network address or bit string is cast to.
        result = string.Format(CultureInfo.InvariantCulture, "RTRIM(CAST({0} AS TEXT), CHR(32) || CHR(9)|| CHR(10) || CHR(13))", result);
      }
      return result;
    }

    private string WrapWithRound(DmlColumnInfo dmlColumn, string columnName)
    {
      // The number of decimal places comes from the RoundFloatTypesUpTo option, with a negative
      // setting treated as 0.
      int digits = (int)Options.GetValue("RoundFloatTypesUpTo");
      if (digits < 0)
      {
        digits = 0;
      }
      string result = null;
      // A numeric column whose conversion type matches its own type uses the shared rounding
      // format instead of the cast chain below.
      if (dmlColumn.ColumnType == dmlColumn.ConvertType
        && string.Equals(dmlColumn.ColumnType, "numeric", StringComparison.OrdinalIgnoreCase))
      {
        return string.Format(CultureInfo.InvariantCulture, DmlGenerator.RoundFormat, columnName, digits);
      }
      if (dmlColumn.ColumnType == "real")
      {
        // A real value is cast to double precision before NUMERIC, then rounded and cast back to
        // the column's type.
        result = string.Format(CultureInfo.InvariantCulture, "CAST(ROUND(CAST(CAST({0} AS double precision) AS NUMERIC), {1}) AS {2} )", columnName, digits, GetColumnTypeWithParams(dmlColumn));
      }
      else
      {
        // For a double precision column "x" and 2 digits this gives CAST(ROUND(CAST(x AS NUMERIC),
        // 2) AS double precision ).
        result = string.Format(CultureInfo.InvariantCulture, "CAST(ROUND(CAST({0} AS NUMERIC), {1}) AS {2} )", columnName, digits, GetColumnTypeWithParams(dmlColumn));
      }

      if (string.Equals(dmlColumn.ColumnType, "real", StringComparison.OrdinalIgnoreCase)
        || string.Equals(dmlColumn.ColumnType, "double precision", StringComparison.OrdinalIgnoreCase))
      {
        // For real and double precision the rounding is put in a CASE so that infinite values
        // bypass the NUMERIC cast and keep their value; the result is named after the column.
        result = string.Format(CultureInfo.InvariantCulture,
          " CASE WHEN {0} IN ('Infinity','-Infinity')\r\n\r\n"
          + "  THEN {0}\r\n"
          + "  ELSE {1} END AS {0}", columnName, result);
      }
      return result;
    }

    private string GetColumnTypeWithParams(DmlColumnInfo dmlColumn)
    {
      // Only numeric with a nonzero precision or scale gets parameters, for example numeric(10,2);
      // other types, and numeric with neither set, keep the bare type name.
      if (string.Equals(dmlColumn.ColumnType, "numeric", StringComparison.OrdinalIgnoreCase)
        && (dmlColumn.ColumnPrecision.GetValueOrDefault() != 0 || dmlColumn.ColumnScale.GetValueOrDefault() != 0))
      {
        StringBuilder result = new StringBuilder();
        result.Append(dmlColumn.ColumnType);
        result.Append('(').Append(dmlColumn.ColumnPrecision);
        result.Append(',').Append(dmlColumn.ColumnScale).Append(')');
        return result.ToString();
      }
      return dmlColumn.ColumnType;
    }

    #region Format Helpers

    private void WriteBitString(OutputProvider output, object value)
    {
      BitArray val = value as BitArray;
      if (val != null)
      {
        // A BitArray is turned into text by the converter; any other value is passed on unchanged.
        value = ToStringConverter.ConvertBitArrayToString(val);
      }
      WriteString(output, value, true);
    }

    private string ClearDays(TimeSpan value)
    {
      if (value.Days == 1)
      {
        return OneDayTime;
      }
      return value.ToString().Replace(',', '.');
    }

    private string GenerateMoneyValue(string value, string convType, bool convertToInterval)
    {
      // Commas become points so a value formatted in a comma-decimal culture reads as a number.
      value = value.Replace(',', '.');
      if (convertToInterval)
      {
        if (value.Length > 0 && value[0] == '-')
        {
          // Parentheses keep the minus sign inside the cast, because :: binds tighter than unary
          // minus in PostgreSQL.
          value = string.Format("({0})", value);
        }
        value += GetConvertType(convType);
      }
      return value;
    }

    private static string GetConvertType(string convType)
    {
      // The type name is upper-cased after a double colon, for example "real" gives "::REAL".
      return string.Format("::{0}", convType.ToUpper());
    }


    private string ConvertFormat(PgSqlTimeStamp value, string type)
    {
      // A date gets only the year-month-day part; timestamp types add the time of day and, when
      // the value has a zone, the offset found by GetTimeZone, and a negative year gets the suffix
      // " BC".
      string convValue = value.ToString("yyyy-MM-dd");
      if (type != "date")
      {
        convValue = string.Format("{0} {1}", convValue, value.TimeOfDay.ToString());
        if (value.WithTimeZone)
        {
          convValue += GetTimeZone(value);
        }
      }
      if (value.Year < 0)
      {
        convValue += " BC";
      }
      return convValue;
    }

    private string GetTimeZone(PgSqlTimeStamp value)
    {
      // The last sign followed by two digits, and minutes if any, in the text is taken as the
      // offset, for example "+03" or "+05:30". An empty string is returned if there is none.
      MatchCollection match = Regex.Matches(value.ToString(), @"[+-][0-9]{2}(:[0-9]{2})?");
      if (match.Count == 0)
      {
        return string.Empty;
      }
      return match[match.Count - 1].Value;
    }
    #endregion

    /// <summary>
    /// Returns true only when a float or double is NaN or infinite, after writing it quoted; finite
    /// values and other types return false and write nothing.
    /// </summary>
    private bool TryWriteInfinityNanValue(OutputProvider output, object value)
    {
      string strValue;
      if (value is float)
      {
        float val = (float)value;
        if (float.IsNaN(val))
        {
          strValue = "NaN";
        }
        else if(float.IsPositiveInfinity(val))
        {
          strValue = "Infinity";
        }
        else if (float.IsNegativeInfinity(val))
        {
          strValue = "-Infinity";
        }
        else
        {
          return false;
        }
        WriteString(output, strValue);
        return true;
      }
      if (value is double)
      {
        double val = (double)value;
        if (double.IsNaN(val))
        {
          strValue = "NaN";
        }
        else if (double.IsPositiveInfinity(val))
        {
          strValue = "Infinity";
        }
        else if (double.IsNegativeInfinity(val))
        {
          strValue = "-Infinity";
        }
        else
        {
          return false;
        }
        WriteString(output, strValue);
        return true;
      }
      return false;
    }

    #region Array Formatting

    private void FormatArrayValue(OutputProvider output, object value, DmlColumnInfo dmlColumn, IServerInformation ServerInformation)
    {
      // Dimensions are stripped from the type name so the switch matches the element type.
      string convType = PgSqlDataTypeHelper.ClearDimensions(dmlColumn.ConvertType);
      switch (convType)
      {        
        case "bytea":
          // The escaped text is cast to the column's full array type, for example "bytea[]"
          // written in upper case. The E prefix reads the escaped backslashes back as one.
          output.Write("CAST(");
          output.Write("E'");
          MiscUtils.EscapeString(value.ToString(), output.TextWriter);
          output.Write("'");
          output.Write(String.Format(" AS {0})", dmlColumn.ConvertType.ToUpperInvariant()));
          break;
        case "money":
          // Money array text is cast to NUMERIC[] and then to the column's array type, for example
          // MONEY[]; the text is neither escaped nor E-prefixed.
          output.Write("CAST(");
          output.Write("'");
          output.Write(value.ToString());
          output.Write("'");
          output.Write(GetConvertType("numeric"));
          output.Write("[]");
          output.Write(String.Format(" AS {0})", dmlColumn.ConvertType.ToUpperInvariant()));
          break;
        case "character":
        case "character varying":
        case "\"char\"":
        case "text":
        case "name":
        case "xml":
          // Text arrays follow the same Redshift rule for the E prefix as scalar text.
          if (ServerInformation == null || !(bool)ServerInformation.GetProperty("IsAmazonRedshift"))
          {
            output.Write("E");
          }
          WriteString(output, value, true);
          break;
        default:
          // Every other element type always gets the E prefix, whatever the server.
          output.Write("E");
          WriteString(output, value, true);
          break;
      }
    }
    #endregion

    #region  Static Methods
    /// <summary>
    /// Writes a string value to the specified output.
    /// </summary>
    /// <param name="output">The output.</param>
    /// <param name="value">The value.</param>
    /// <param name="escapeString">if set to <c>true</c> Special characters in the <paramref name=" value"/> string will be escaped
    /// according  to sql rules for quoted strings.</param>
    private static void WriteString(OutputProvider output, object value, bool escapeString = false)
    {
      // A Stream is written chunk by chunk through the Stream overload; any other value is written
      // as its ToString text.
      Stream valueStream = value as Stream;
      if (valueStream != null)
      {
        WriteString(output, valueStream, escapeString);
        return;
      }

      WriteString(output, value.ToString(), escapeString);
    }   

    /// <summary>
    /// Writes BLOB value to the specified output.
    /// </summary>
    /// <param name="output">Channel to write TEXT value to.</param>
    /// <param name="value">BLOB value to write.</param>
    private static void WriteBlob(OutputProvider output, Stream value)
    {
      const string unhex = "decode";
      // The output takes the form decode('<hex digits>', 'hex'), so an empty stream gives
      // decode('', 'hex').
      output.Write(string.Format("{0}({1}", unhex, "'"));
      int chunkSize = 4096;
      byte[] chuckBuffer = new byte[chunkSize];
      // Reading starts at the stream's current position; a 5000-byte stream from position 0 is
      // read as chunks of 4096 and 904 bytes.
      while (value.Position < value.Length)
      {
        // we cant use chunkSize directly here, because the size of the data may exceeds
        // chunkSize only at the last iteration
        if (value.Position + chunkSize > value.Length)
        {
          chunkSize = (int)(value.Length - value.Position);
          chuckBuffer = new byte[chunkSize];
        }
        value.Read(chuckBuffer, 0, chunkSize);
        output.Write(MiscUtils.ToHex(chuckBuffer, false));
      }
      const string hex = "hex";
      output.Write(string.Format("{0}, {0}{1}{0})", "'", hex));
    }    
   
    /// <summary>
    /// Writes a string value to the specified output.
    /// </summary>
    /// <param name="output">The output.</param>
    /// <param name="value">The value.</param>
    /// <param name="escapeString">if set to <c>true</c> Special characters in the <paramref name=" value"/> string will be escaped
    /// according  to sql rules for quoted strings.</param>
    private static void WriteString(OutputProvider output, string value, bool escapeString = false)
    {
      // The text is always wrapped in single quotes; only the escaping depends on the flag.
      output.Write("'");
      if (escapeString)
      {
        MiscUtils.EscapeString(value, output.TextWriter);
      }
      else
      {
        output.Write(value);
      }
      output.Write("'");
    }

    /// <summary>
    /// Writes a string value to the specified output.
    /// </summary>
    /// <param name="output">The output.</param>
    /// <param name="value">The value.</param>
    /// <param name="escapeString">if set to <c>true</c> Special characters in the <paramref name=" value"/> string will be escaped
    /// according  to sql rules for quoted strings.</param>
    private static void WriteString(OutputProvider output, Stream value, bool escapeString = false)
    {
      // Bytes are read in 4096-byte chunks and each chunk is decoded as UTF-16 text before being
      // written or escaped.
      output.Write("'");
      int chunkSize = 4096;
      byte[] chuckBuffer = new byte[chunkSize];
      while (value.Position < value.Length)
      {
        // we cant use chunkSize directly here, because the size of the data may exceeds
        // chunkSize only at the last iteration
        if (value.Position + chunkSize > value.Length)
        {
          chunkSize = (int)(value.Length - value.Position);
          chuckBuffer = new byte[chunkSize];
        }
        value.Read(chuckBuffer, 0, chunkSize);
        string chunkText = Encoding.Unicode.GetString(chuckBuffer);
        if (escapeString)
        {
          MiscUtils.EscapeString(chunkText, output.TextWriter);
        }
        else
        {
          output.Write(chunkText);
        }
      }
      output.Write("'");
    }

    /// <summary>
    /// A stream is returned as it is; a byte array is wrapped in a new MemoryStream starting at
    /// position 0.
    /// </summary>
    private static Stream ConvertToStream(object value)
    {
      Stream valueStream = value as Stream;
      if (valueStream != null)
      {
        return valueStream;
      }

      byte[] byteArray = value as byte[];
      if (byteArray != null)
      {
        return new MemoryStream(byteArray);
      }

      throw new ArgumentException("Invalid blob value type.");
    }

    /// <summary>
    /// Converts the double value to string.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <returns>The round-trip string representation of the value.</returns>
    public static string ConvertDoubleToString(double value)
    {
      // The invariant culture keeps the decimal separator a point regardless of the current
      // culture.
      return value.ToString("R", CultureInfo.InvariantCulture);
    }
    #endregion
  }
}
