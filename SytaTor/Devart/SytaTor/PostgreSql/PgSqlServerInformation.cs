/*
 * Holds what the tool knows about a connected PostgreSQL or Amazon Redshift server, derived from
 * the server's version text. Setting ServerVersion, whether directly, through SetProperty or from
 * a live connection in Refresh, stores the short version, detects Redshift and clears the cached
 * version number, which ServerVersionNumber recomputes on the next read. IsPropertySupported and
 * GetProperty answer feature questions by name, some gated on that number, and Clone copies the
 * state into a new instance.
 */
using System;
using System.ComponentModel;
using System.Data.Common;
using System.Globalization;
using System.Text.RegularExpressions;
using Devart.Data.PostgreSql;
using Devart.SytaTor.Data;
using JallaRel.Data;
using Devart.SytaTor.Snapshot;
using Devart.Shell.Common;
using Devart.Shell;
using Devart.Shell.Utils;

namespace Devart.SytaTor.PostgreSql
{
  /// <summary>
  /// Provides information about component database server
  /// </summary>
  public class PgSqlServerInformation : IServerInformation, IPropertyProvider, ICloneable
  {
    #region Fields

    /// <summary>
    /// Set only by the one-argument constructor or by Clone; GetProperty("User") reads its
    /// connection string, so that case needs it.
    /// </summary>
    private IDataConnectionSupport connectionSupport;
    /// <summary>
    /// Cached result of GetServerVersionNumber; 0 means not yet computed, so a version that gives 0
    /// is parsed again on every read.
    /// </summary>
    private int serverVersionNumber;
    private int serverEngineNumber;
    private bool ansiQuotes;

    private string serverVersion = string.Empty;
    private string serverInfo = string.Empty;
    private string server = string.Empty;
    private bool amazonRedshift;

    #endregion Fields

    #region Constructors

    public PgSqlServerInformation(IDataConnectionSupport connectionSupport)
    {
      this.connectionSupport = connectionSupport;
    }

    public PgSqlServerInformation()
    {
    }

    #endregion Constructors

    #region Properties

    public string ServerVersion
    {
      get { return serverVersion; }
      set 
      {
        serverVersion = GetServerVersionShort(value);
        IsAmazonRedshift = AmazonRedshiftCheck(value);
        serverVersionNumber = 0;
      }
    }

    /// <summary>
    /// Gets engine number of database server.
    /// </summary>
    /// 
    [Browsable(false)]
    public int ServerEngineNumber
    {
      get { return serverEngineNumber; }
    }

    public bool IsAmazonRedshift
    {
      get { return amazonRedshift; }
      private set { amazonRedshift = value; }
    }

    /// <summary>
    /// Encodes the version as major*1000000 + minor*10000 + patch, so "9.6.2" gives 9060002 and
    /// "15.4" gives 15040000. Empty text gives 0, and non-numeric or overflowing parts also give 0,
    /// with the exception traced rather than thrown. Text from GetServerVersionShort has at least
    /// two parts whenever it is not empty, so parts[1] exists on that path.
    /// </summary>
    public int GetServerVersionNumber(string serverVersion)
    {
      Exception ex = null;
      if (!string.IsNullOrEmpty(serverVersion))
      {
        // PostgreSQL 10 and later have two parts ("15.4"); a missing third part counts as 0.
        string[] parts = serverVersion.Split('.');

        try
        {
          return int.Parse(parts[0], CultureInfo.InvariantCulture) * 1000000 +
          int.Parse(parts[1], CultureInfo.InvariantCulture) * 10000 +
          (parts.Length > 2 ? int.Parse(parts[2], CultureInfo.InvariantCulture) : 0);
        }
        catch(ArgumentNullException argE)
        {
          ex = argE;
          return 0;
        }
        catch (FormatException fExc)
        {
          ex = fExc;
          return 0;
        }
        catch (OverflowException ofExc)
        {
          ex = ofExc;
          return 0;
        }
        finally
        {
          if (ex != null)
            Tracer.WriteException(ex);
        }
      }

      return 0;
    }

    /// <summary>
    /// The first version in the text ("PostgreSQL 9.6.2 on ...", "15.4"); an empty string when
    /// there is none, which makes the version number 0.
    /// </summary>
    private static string GetServerVersionShort(string serverVersion)
    {
      const string pattern = @"(PostgreSQL\s+)?(?<serverVersion>\d+\.\d+(\.\d+)?)";

      return Regex.Match(serverVersion, pattern).Groups["serverVersion"].Value;
    }

    /// <summary>
    /// Needs a three-part version after the word Redshift: "Redshift 1.0.12345" matches, while
    /// "Redshift 1.0" does not. It runs on the raw text, because the short version drops that word.
    /// </summary>
    private static bool AmazonRedshiftCheck(string serverVersion)
    {
      const string pattern = @"Redshift\s+(?<redshiftVersion>\d+\.\d+\.\d+)";

      bool result = Regex.Match(serverVersion, pattern).Success;
      return result;
    }

    /// <summary>
    /// Gets version of database server.
    /// </summary>
    /// 
    [Browsable(false)]
    public int ServerVersionNumber
    {
      get
      {
        if (serverVersionNumber == 0)
          serverVersionNumber = GetServerVersionNumber(ServerVersion);
        return serverVersionNumber;
      }
    }

    [Browsable(false)]
    public Guid Provider
    {
      get
      {
        return Constants.PgSqlProviderId;
      }
    }

    #endregion Properties

    /// <summary>
    /// The cast requires the connection to also be a DbConnection. Its ServerVersion text goes
    /// through the property setter, so Redshift detection and the cache reset happen here.
    /// </summary>
    public void Refresh(IDbConnectionExtension connection)
    {
      ServerVersion = ((DbConnection)connection).ServerVersion;
      ansiQuotes = true;
    }

    /// <summary>
    /// The extra arguments are ignored; lookup goes through the one-argument overload, including
    /// any override of it.
    /// </summary>
    public object GetProperty(string propertyName, params object[] args)
    {
      return GetProperty(propertyName);
    }

    /// <summary>
    /// Unknown names throw NotSupportedException instead of returning false. Version gates compare
    /// against the encoded number, where 9000000 is 9.0.0 and 8030000 is 8.3.0. A server at 8.4.1
    /// (8040001) therefore gets true for SupportPgSqlServer but false for
    /// SupportExclusionConstraint and TriggerSource.
    /// </summary>
    public bool IsPropertySupported(string propertyName)
    {
      switch (propertyName)
      {
        case "AnsiQuotes":
        case "ServerVersion":
        case "Table":
        case "View":
        case "Function":
        case "Procedure":
        case "Trigger":
        case "IsAmazonRedshift":
        {
          return true;
        }
        case "SupportExclusionConstraint":
        case "TriggerSource":
        {
          return ServerVersionNumber >= 09000000;
        }
        case "SupportsSchemaName":
        case "SupportsColumnComments":
        case "TargetDatabaseName":
        case "ServerVersionShort":
        case "GroupByObjectsSupported":
        {
          return false;
        }
        case "SupportPgSqlServer":
        {
          // Redshift answers true before the 8.3 check, whatever its version number.
          if (IsAmazonRedshift)
            return true;
          return ServerVersionNumber >= 08030000;
        }
        default:
          throw new NotSupportedException(propertyName);
      }
    }

    /// <summary>
    /// Returns the value of the specified server property.
    /// </summary>
    /// <param name="propertyName">Name of the server property.</param>
    /// <returns>Value of the specified property.</returns>
    public virtual object GetProperty(string propertyName)
    {
      switch (propertyName)
      {
        case "AnsiQuotes":
        {
          return ansiQuotes;
        }
        case "MaxAliasLength":
        {
          return 128;
        }
        case "User":
        {
          return new PgSqlConnectionStringBuilder(connectionSupport.ConnectionString).UserId;
        }
        case "IsAmazonRedshift":
        {
          return IsAmazonRedshift;
        }
        default:
          throw new NotSupportedException(propertyName);
      }
    }

    /// <summary>
    /// Sets the value of the specified server property.
    /// </summary>
    /// <param name="propertyName">Name of the server property.</param>
    /// <param name="value">New value of the parameter.</param>
    public virtual void SetProperty(string propertyName, object value)
    {
      // Only "ServerVersion" can be set, and its value must be a string. Other names throw
      // ArgumentException, unlike the NotSupportedException thrown by GetProperty.
      switch (propertyName)
      {
        case "ServerVersion":
        {
          ServerVersion = (string)value;
          return;
        }
        default:
          throw new ArgumentException("Property name not found.");
      }
    }

    /// <summary>
    /// Clones this instance.
    /// </summary>    
    public object Clone()
    {
      PgSqlServerInformation clone = (connectionSupport != null) ? new PgSqlServerInformation(connectionSupport) : new PgSqlServerInformation();
      clone.connectionSupport = connectionSupport;
      clone.ansiQuotes = ansiQuotes;
      clone.serverVersionNumber = ServerVersionNumber;
      // Reapplying the short version keeps it unchanged; Redshift, detected from the raw version
      // string, is copied after it.
      clone.ServerVersion = ServerVersion;
      clone.amazonRedshift = amazonRedshift;
      return clone;
    }

  }   
}
