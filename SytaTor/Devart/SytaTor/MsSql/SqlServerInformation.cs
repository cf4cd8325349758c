/*
 * Holds SQL Server facts used by the connection layer: the version string and its numeric form,
 * the server collation, and which features the version supports. The version comes from the
 * connection support when one is given, otherwise from the value set through SetProperty or
 * Refresh; the number is derived lazily as major*1000000 + minor*10000 + build and drives the
 * version checks in IsPropertySupported. Refresh reads the version and the collation from an open
 * SqlConnection.
 */
using System;
using System.ComponentModel;
using System.Data;
using JallaRel.Data;
using Devart.SytaTor;
using JallaRel.SqlDirect;
using Devart.Shell;
using Devart.Shell.Utils;

namespace Devart.SytaTor.MsSql
{
    /// <summary>
    /// Represents a source database information.
    /// </summary>
    public class SqlServerInformation : IServerInformation, ICloneable
    {
        /// <summary>
        /// Connection support.
        /// </summary>
        private IDataConnectionSupport connectionSupport;

        /// <summary>
        /// Provider guid.
        /// </summary>
        private Guid provider;

      /// <summary>
      /// ServerVersion.
      /// </summary>
      private string serverVersion = string.Empty;

      /// <summary>
      /// Cached numeric version; 0 means not yet computed and is also what a failed parse yields,
      /// so a bad version is parsed again on each read.
      /// </summary>
      private int serverVersionNumber;
      /// <summary>
      /// Server collation read by RefreshCollation; stays null until Refresh has run.
      /// </summary>
      private string collation;

      /// <summary>
      /// Keeps the connection support so that ServerVersion is read live from it.
      /// </summary>
      public SqlServerInformation(IDataConnectionSupport connectionSupport)
      {
        this.connectionSupport = connectionSupport;
        this.provider = connectionSupport.Provider;
      }

      /// <summary>
      /// Without a connection support, the version comes only from SetProperty, Refresh or Clone.
      /// </summary>
      public SqlServerInformation(Guid provider)
      {
        this.provider = provider;
      }

      /// <summary>
      /// Gets or sets the version of the server.
      /// </summary>
      private string ServerVersion
      {
        // With a connection support the setter's stored value is not what this getter returns.
        get { return connectionSupport != null ? connectionSupport.ServerVersion : serverVersion; }
        set
        {
          // Stores only the leading digits-and-dots part and resets the cached number so it is
          // recomputed.
          serverVersion = GetServerVersion(value);
          serverVersionNumber = 0;
        }
      }

        /// <summary>
        /// Converts server version string into numeric.
        /// </summary>
        public static int GetServerVersionNumber(string serverVersion)
        {
          Exception e = null;
          try
          {
            if (!string.IsNullOrEmpty(serverVersion))
            {
              // Example: "10.50.1600" gives 10*1000000 + 50*10000 + 1600 = 10501600.
              serverVersion = GetServerVersion(serverVersion);

              if (string.IsNullOrEmpty(serverVersion))
                return 0;

              string[] components = serverVersion.Split('.');
              return int.Parse(components[0], System.Globalization.CultureInfo.InvariantCulture) * 1000000 +
                int.Parse(components[1], System.Globalization.CultureInfo.InvariantCulture) * 10000 +
                int.Parse(components[2], System.Globalization.CultureInfo.InvariantCulture);
            }
          }
          catch (ArgumentNullException ex)
          {
            // Parse failures are logged in the finally block and the method returns 0.
            e = ex; /*Log the error only*/
          }
          catch (FormatException ex)
          {
            e = ex; /*Log the error only*/
          }
          catch (OverflowException ex)
          {
            e = ex;
          }
          finally
          {
            if (e != null)
              Tracer.WriteException(e);
          }

          return 0;
        }

      private static string GetServerVersion(string ASourceVersion)
      {
        // Cuts the string at the first character that is neither a digit nor a dot; e.g.
        // "9.00.3042 SP" becomes "9.00.3042 ", then "9.00.3042" once the space is reached.
        for (int i = 0; i < ASourceVersion.Length; i++)
        {
          if (!Char.IsDigit(ASourceVersion[i]) && ASourceVersion[i] != '.')
            ASourceVersion = ASourceVersion.Substring(0, i);
        }
        return ASourceVersion;
      }

      private void RefreshCollation(IDbConnectionExtension AConnection)
      {
        bool openedHere = false;
        // Opens a closed connection itself and remembers that, so the reader can close it again.
        if (AConnection.State == ConnectionState.Closed)
        {
          AConnection.Open();
          openedHere = true;
        }
        IDbCommand command = AConnection.CreateCommand();
        command.CommandText = "SELECT SERVERPROPERTY('Collation') AS collation_name";
        IDataReader reader = null;
        try
        {
          // CloseConnection closes the connection once the reader is closed; it is used only for a
          // connection that was opened here.
          reader = command.ExecuteReader(openedHere ? CommandBehavior.CloseConnection : CommandBehavior.Default);
          // With no row returned the previous collation value is kept.
          if (reader.Read())
            collation = reader.GetString(0);
        }
        finally
        {
          if (reader != null && !reader.IsClosed)
            reader.Close();
        }
      }

        /// <summary>
        /// Returns version of the server as a number.
        /// </summary>
        [Browsable(false)]
        public int ServerVersionNumber
        {
            get
            {
              // Computed on first use and cached until ServerVersion is set again.
              if (serverVersionNumber == 0)
                    serverVersionNumber = GetServerVersionNumber(ServerVersion);
                return serverVersionNumber;
            }
        }

        /// <summary>
        /// Provider guid.
        /// </summary>
        [Browsable(false)]
        public Guid Provider
        {
            get { return provider; }
        }

        /// <summary>
        /// Refreshes information about source database.
        /// </summary>
        /// <param name="connection"></param>
        public void Refresh(IDbConnectionExtension connection)
        {
          // Only SqlConnection instances are accepted; any other connection type fails this cast.
          SqlConnection Connection = (SqlConnection)connection;
          ServerVersion = Connection.ServerVersion;   
          RefreshCollation(connection);
        }

      /// <summary>
      /// Checks whether source database supports specified property.
      /// </summary>
      /// <param name="propertyName">Name of the property to check.</param>
      /// <returns>True if specified property is supported, false otherwise.</returns>
      public bool IsPropertySupported(string propertyName)
      {
        // Unknown property names throw ArgumentException rather than returning false.
        switch (propertyName)
        {
          case "Collation":
          case "Table":
          case "View":
          case "UserDataType":
          case "UserTableType":
          case "XmlSchemaCollection":
            return true;
          case "Function":
          case "Procedure":
          case "Trigger":
          case "SupportsPersistence":
          case "SupportsSystemView":
          case "SupportsPartitionColumn":
          case "ClrType":
            // 9000000 is version 9.0.0 in the numeric encoding, so these require major version 9
            // or later.
            return (ServerVersionNumber >= 9000000);
          case "SqlConstants.SupportsObjectSchemaNameFunction":
            // Strictly greater than 9.00.3027 in the same encoding.
            return (ServerVersionNumber > 9003027);
          case "SupportsFilestream":
          case "SupportsSparse":
          case "SupportsDataCompression":
            return (ServerVersionNumber >= 10000000);
          default:
            throw new ArgumentException("Property name not found.");
        }
      }

        /// <summary>
        /// Returns a property value.
        /// </summary>
        /// <param name="propertyName">Name of the property to return.</param>
        public object GetProperty(string propertyName)
        {
            switch (propertyName)
            {
                case "ServerVersion":
                    return ServerVersion;
                case "Delimiter":
                case "ScriptSeparator":
              // Both names yield the same batch separator: a line break followed by GO.
              return "\r\nGO";
                case "Collation":
                    return collation;
            }
            // Names not handled above throw rather than returning null.
            throw new ArgumentException("Property name not found.");
        }

        /// <summary>
        /// Sets the property value.
        /// </summary>
        public void SetProperty(string propertyName, object value)
        {
            switch (propertyName)
            {
                case "ServerVersion":
                    ServerVersion = (string) value;
                    return;
            }
            // Only ServerVersion can be set; any other name throws.
            throw new ArgumentException("Property name not found.");
        }

        /// <summary>
        /// Creates a copy of the IServerInformation object.
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
          // Uses the matching constructor so that the copy reads its version from the same source
          // as the original.
          SqlServerInformation cl =  (connectionSupport == null) ? new SqlServerInformation(Provider) : new SqlServerInformation(connectionSupport);

          cl.connectionSupport = connectionSupport;
          cl.provider = Provider;
          cl.serverVersionNumber = ServerVersionNumber;
          cl.ServerVersion = ServerVersion;
          cl.collation = collation;
            return cl;
        }
    }
}
