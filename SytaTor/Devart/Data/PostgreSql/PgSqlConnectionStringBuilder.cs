namespace Devart.Data.PostgreSql
{
using System;
using System.Data;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Collections;
using System.Text;
using System.Security;
using System.Reflection;

using Devart.Common;

/// <b>PgSqlConnectionStringBuilder</b> allows creating or modifying connection strings that are used by the <see cref="PgSqlConnection"/> object.
///
/// <remarks>
/// <para><b>PgSqlConnectionStringBuilder</b> usage:</para>
/// <code>
/// PgSqlConnectionStringBuilder conBuilder = new PgSqlConnectionStringBuilder();
/// conBuilder.Host = "MyHost";
/// conBuilder.Database = "MyDatabase";
/// conBuilder.UserId = "MyUser";
/// conBuilder.Password = "MyPassword";
/// Console.WriteLine(conBuilder.ConnectionString); // prints:
///
///     "Host=MyHost;User Id=MyUser;Password=MyPassword;Database=MyDatabase"
/// </code>
/// </remarks>
///
public partial class PgSqlConnectionStringBuilder : DbConnectionStringBuilder
{

    /// <summary>
    /// Each member's numeric value is the index of its canonical name in validKeywords, so the
    /// order here and in that array must stay the same. Clear, Values and the casts (Keywords)i
    /// depend on it; adding a keyword means adding it at the same position in both.
    /// </summary>
    private enum Keywords
    {
        UserId, Password, Host, Port, Database, Unicode, Charset, Protocol, ConnectionTimeout, DefaultCommandTimeout,
        Pooling, MinPoolSize, MaxPoolSize, ConnectionLifetime, PersistSecurityInfo, IntegratedSecurity, Schema,
        SslMode, SslCipherList, SslCACert, SslCert, SslKey,
        ProxyHost, ProxyPort, ProxyUser, ProxyPassword,
        Enlist, TransactionScopeLocal, AllowDateTimeOffset, KeepAlive, UnpreparedExecute, IgnoreUnnamedParameters,
        DefaultFetchAll, ApplicationName, ValidateConnection, InitializationCommand, RunOnceCommand,
        TransactionErrorBehavior, JoinStatementNotices
    };
    private static readonly string[] validKeywords;
    private static readonly Hashtable keywords;

    static PgSqlConnectionStringBuilder()
    {
        // Canonical names, one per Keywords member and in the same order. Remove and
        // ShouldSerialize pass these names to the base dictionary, so each must match the string
        // the matching property setter gives to SetValue.
        string[] validKeywordsValue = new string[] {
            "User Id",
            "Password",
            "Host",
            "Port",
            "Database",
            "Unicode",
            "Character Set",
            "Protocol",
            "Connection Timeout",
            "Default Command Timeout",
            "Pooling",
            "Min Pool Size",
            "Max Pool Size",
            "Connection Lifetime",
            "Persist Security Info",
            "Integrated Security",
            "Initial Schema",
            "SSLMode",
            "SSL Cipher List",
            "SSL CA Cert",
            "SSL Cert",
            "SSL Key",
            "Proxy Host",
            "Proxy Port",
            "Proxy User",
            "Proxy Password",
            "Enlist",
            "Transaction Scope Local",
            "AllowDateTimeOffset",
            "Keep Alive",
            "Unprepared Execute",
            "Ignore Unnamed Parameters",
            "Default FetchAll",
            "ApplicationName",
            "Validate Connection",
            "Initialization Command",
            "Run Once Command",
            "Transaction Error Behavior",
            "Join Statement Notices"
        };

        // The table is case-insensitive, so "HOST", "host" and "Host" all resolve to
        // Keywords.Host. Several spellings map to one member, and that lets a connection string
        // use any accepted synonym.
        Hashtable hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
        hash["User Id"] = Keywords.UserId;
        hash["UserId"] = Keywords.UserId;
        hash["Password"] = Keywords.Password;
        hash["Host"] = Keywords.Host;
        hash["Database"] = Keywords.Database;
        hash["Port"] = Keywords.Port;
        hash["Connection Timeout"] = Keywords.ConnectionTimeout;
        hash["Default Command Timeout"] = Keywords.DefaultCommandTimeout;
        hash["Character Set"] = Keywords.Charset;
        hash["Unicode"] = Keywords.Unicode;
        hash["Protocol"] = Keywords.Protocol;
        hash["Pooling"] = Keywords.Pooling;
        hash["Min Pool Size"] = Keywords.MinPoolSize;
        hash["Max Pool Size"] = Keywords.MaxPoolSize;
        hash["Connection Lifetime"] = Keywords.ConnectionLifetime;

        // these keywords are odd ball synonyms of existing keywords:
        hash["user"] = Keywords.UserId;
        // Synonyms map to the same member as the canonical name. A value given under "uid" is
        // stored and written back under "User Id", because the setter always passes the canonical
        // name to SetValue.
        hash["uid"] = Keywords.UserId;
        hash["pwd"] = Keywords.Password;
        hash["extuid"] = Keywords.UserId;
        hash["extpwd"] = Keywords.Password;
        hash["data source"] = Keywords.Host;
        hash["server"] = Keywords.Host;
        hash["connect timeout"] = Keywords.ConnectionTimeout;
        hash["charset"] = Keywords.Charset;

        // all other keywords:
        hash["initial schema"] = Keywords.Schema;
        // "initial schema" and "schema" both reach Keywords.Schema; "Initial Schema" is the name
        // written to the string.
        hash["schema"] = Keywords.Schema;
        hash["Persist Security Info"] = Keywords.PersistSecurityInfo;
        hash["Integrated Security"] = Keywords.IntegratedSecurity;
        hash["IntegratedSecurity"] = Keywords.IntegratedSecurity;

        // SSL options
        hash["SSLMode"] = Keywords.SslMode;
        // Only the spelling "SSLMode" is written back; "SSL Mode" is accepted on input only.
        hash["SSL Mode"] = Keywords.SslMode;
        hash["SSL Cipher List"] = Keywords.SslCipherList;
        hash["SSL CA Cert"] = Keywords.SslCACert;
        hash["SSL Cert"] = Keywords.SslCert;
        hash["SSL Key"] = Keywords.SslKey;

        // proxy options
        hash["Proxy Host"] = Keywords.ProxyHost;
        hash["Proxy Port"] = Keywords.ProxyPort;
        hash["Proxy User"] = Keywords.ProxyUser;
        hash["Proxy Password"] = Keywords.ProxyPassword;

        hash["Enlist"] = Keywords.Enlist;
        hash["Transaction Scope Local"] = Keywords.TransactionScopeLocal;
        hash["AllowDateTimeOffset"] = Keywords.AllowDateTimeOffset;
        hash["Allow DateTimeOffset"] = Keywords.AllowDateTimeOffset;
        hash["Keep Alive"] = Keywords.KeepAlive;
        hash["KeepAlive"] = Keywords.KeepAlive;
        hash["UnpreparedExecute"] = Keywords.UnpreparedExecute;
        hash["Unprepared Execute"] = Keywords.UnpreparedExecute;
        hash["IgnoreUnnamedParameters"] = Keywords.IgnoreUnnamedParameters;
        hash["Ignore Unnamed Parameters"] = Keywords.IgnoreUnnamedParameters;
        hash["DefaultFetchAll"] = Keywords.DefaultFetchAll;
        hash["Default FetchAll"] = Keywords.DefaultFetchAll;
        hash["Default Fetch All"] = Keywords.DefaultFetchAll;
        hash["ApplicationName"] = Keywords.ApplicationName;
        hash["Application Name"] = Keywords.ApplicationName;
        hash["Validate Connection"] = Keywords.ValidateConnection;
        hash["ValidateConnection"] = Keywords.ValidateConnection;
        hash["Initialization Command"] = Keywords.InitializationCommand;
        hash["InitializationCommand"] = Keywords.InitializationCommand;
        hash["Run Once Command"] = Keywords.RunOnceCommand;
        hash["RunOnceCommand"] = Keywords.RunOnceCommand;
        hash["TransactionErrorBehavior"] = Keywords.TransactionErrorBehavior;
        hash["Transaction Error Behavior"] = Keywords.TransactionErrorBehavior;
        hash["JoinStatementNotices"] = Keywords.JoinStatementNotices;
        hash["Join Statement Notices"] = Keywords.JoinStatementNotices;

        // The static fields are assigned only once both tables are fully built, so a partially
        // built table is never visible through them.
        validKeywords = validKeywordsValue;
        keywords = hash;
    }

    /// <b>PgSqlConnectionStringBuilder</b> initializes a new variable of the type <see cref="PgSqlConnectionStringBuilder"/>.
    ///
    public PgSqlConnectionStringBuilder() : this(null)
    {
    }

    /// <b>PgSqlConnectionStringBuilder</b> initializes a new variable of the type <see cref="PgSqlConnectionStringBuilder"/>.
    ///
    /// <param name="connectionString">The base connection string to use.</param>
    ///
    public PgSqlConnectionStringBuilder(string connectionString)
    {
        // These defaults must match the values restored by Reset; Clear and Remove depend on Reset
        // giving the same state a new instance starts in.
        pooling = true;
        minPoolSize = 0;
        maxPoolSize = 100;
        connectionLifetime = 0;
        userId = "";
        password = "";
        host = "";
        database = "";
        port = 5432;
        connectionTimeout = 15;
        defaultCommandTimeout = 30;
        charset = "";
        unicode = false;
        protocol = ProtocolVersion.Undefined;
        schema = String.Empty;
        persistSecurityInfo = false;
        integratedSecurity = false;
        sslMode = SslMode.Disable;
        sslCipherList = "";
        sslCACert = "";
        sslCert = "";
        sslKey = "";
        enlist = true;
        transactionScopeLocal = false;
        allowDateTimeOffset = false;
        keepAlive = 0;
        unpreparedExecute = false;
        ignoreUnnamedParameters = false;
        applicationName = "";
        defaultFetchAll = true;
        validateConnection = false;
        // runOnceCommandInternal and proxyOptions are not set here. proxyOptions gets its defaults
        // from its field initializer, which Reset mirrors (port 3128, empty strings).
        initializationCommandInternal = "";
        transactionErrorBehavior = TransactionErrorBehavior.None;
        joinStatementNotices = true;

        // The base parser runs only for a non-empty string. It stores each pair through the
        // indexer below, which maps synonyms and converts values into the typed fields.
        if (connectionString != null && connectionString != "")
            ConnectionString = connectionString;
    }

    ///<summary>
    /// Clears the contents of the <see cref="PgSqlConnectionStringBuilder"/> instance.
    /// </summary>
    public override void Clear()
    {
        // The base dictionary is cleared first, then every typed field goes back to its default.
        // The fields are separate from the dictionary, so skipping the loop would leave stale
        // values behind the properties.
        base.Clear();
        // This walks every Keywords member by index, which relies on validKeywords and the enum
        // having the same length and order.
        for (int i = 0; i < validKeywords.Length; ++i)
        {
            Reset((Keywords)i);
        }
    }

    internal void ClearPropertyDescriptors()
    {
        base.ClearPropertyDescriptors();
    }

    /// <summary>
    /// Determines whether the connection string builder contains a specific key.
    /// </summary>
    ///
    /// <param name="keyword">The key to locate in the <see cref="PgSqlConnectionStringBuilder"/>.</param>
    ///
    /// <returns>true if the <see cref="PgSqlConnectionStringBuilder"/> contains an element that has the specified key; otherwise, false.</returns>
    ///
    public override bool ContainsKey(string keyword)
    {
        Utils.CheckArgumentNull(keyword, "keyword");

        // This returns true for any supported keyword or synonym, even when no value has been set,
        // because the lookup is in the static keyword table and not in the stored pairs.
        return keywords.ContainsKey(keyword);
    }

    /// <include file='docs.xml' path='remarks_conv/item[@name="equivalentTo"]/*'/>
    public override bool EquivalentTo(DbConnectionStringBuilder connectionStringBuilder, bool loginOnly)
    {
        // Only an exact PgSqlConnectionStringBuilder compares as equivalent; a derived type
        // returns false. A null argument throws here.
        if (connectionStringBuilder.GetType() != typeof(PgSqlConnectionStringBuilder))
            return false;

        PgSqlConnectionStringBuilder pgSqlConnectionStringBuilder = (PgSqlConnectionStringBuilder)connectionStringBuilder;
        // With loginOnly set, only the login-related options are compared. The password is
        // compared case-sensitively, while user, host and database are compared with Utils.Compare
        // using its third argument set to true; the port must be equal.
        if (loginOnly)
        {
            if (Password != pgSqlConnectionStringBuilder.Password)
                return false;

            if (!Utils.Compare(UserId, pgSqlConnectionStringBuilder.UserId, true))
                return false;

            if (!Utils.Compare(Host, pgSqlConnectionStringBuilder.Host, true))
                return false;

            if (Port != pgSqlConnectionStringBuilder.Port)
                return false;

            if (!Utils.Compare(Database, pgSqlConnectionStringBuilder.Database, true))
                return false;

            return true;
        }

        // The full comparison is left to the base class, which compares the stored key/value
        // pairs.
        return base.EquivalentTo(connectionStringBuilder);
    }

    /// <summary>
    /// Returns the current typed value for a keyword. Schema reads the field directly, and every
    /// other case goes through its property getter.
    /// </summary>
    private object GetAt(Keywords index)
    {
        switch (index)
        {
            case Keywords.UserId:
                return UserId;
            case Keywords.Password:
                return Password;
            case Keywords.Host:
                return Host;
            case Keywords.Database:
                return Database;
            case Keywords.Port:
                return Port;
            case Keywords.ConnectionTimeout:
                return ConnectionTimeout;
            case Keywords.DefaultCommandTimeout:
                return DefaultCommandTimeout;
            case Keywords.Charset:
                return Charset;
            case Keywords.Unicode:
                return Unicode;
            case Keywords.Protocol:
                return Protocol;
            case Keywords.Pooling:
                return Pooling;
            case Keywords.MinPoolSize:
                return MinPoolSize;
            case Keywords.MaxPoolSize:
                return MaxPoolSize;
            case Keywords.ConnectionLifetime:
                return ConnectionLifetime;
            case Keywords.Schema:
                return schema;
            case Keywords.PersistSecurityInfo:
                return PersistSecurityInfo;
            case Keywords.IntegratedSecurity:
                return IntegratedSecurity;
            case Keywords.SslMode:
                return SslMode;
            case Keywords.SslCipherList:
                return SslCipherList;
            case Keywords.SslCACert:
                return SslCACert;
            case Keywords.SslCert:
                return SslCert;
            case Keywords.SslKey:
                return SslKey;
            case Keywords.ProxyHost:
                return ProxyHost;
            case Keywords.ProxyPort:
                return ProxyPort;
            case Keywords.ProxyUser:
                return ProxyUser;
            case Keywords.ProxyPassword:
                return ProxyPassword;
            case Keywords.Enlist:
                return Enlist;
            case Keywords.TransactionScopeLocal:
                return TransactionScopeLocal;
            case Keywords.AllowDateTimeOffset:
                return AllowDateTimeOffset;
            case Keywords.KeepAlive:
                return KeepAlive;
            case Keywords.UnpreparedExecute:
                return UnpreparedExecute;
            case Keywords.IgnoreUnnamedParameters:
                return IgnoreUnnamedParameters;
            case Keywords.DefaultFetchAll:
                return DefaultFetchAll;
            case Keywords.ApplicationName:
                return ApplicationName;
            case Keywords.ValidateConnection:
                return ValidateConnection;
            case Keywords.InitializationCommand:
                return InitializationCommand;
            case Keywords.RunOnceCommand:
                return RunOnceCommand;
            case Keywords.TransactionErrorBehavior:
                return TransactionErrorBehavior;
            case Keywords.JoinStatementNotices:
                return JoinStatementNotices;
        }
        // This is reached only for an index with no case above; the message uses the canonical
        // name, so the index must be inside validKeywords.
        throw new NotSupportedException(ErrorMessages.GetString("KeywordNotSupported", validKeywords[(int)index]));
    }

    private Attribute[] GetAttributeArrayFromCollection(AttributeCollection collection)
    {
        Attribute[] attributes = new Attribute[collection.Count];
        collection.CopyTo(attributes, 0);
        return attributes;
    }

    /// <summary>
    /// Maps any accepted spelling to its member. A null keyword fails the argument check, and an
    /// unknown name throws NotSupportedException rather than returning false.
    /// </summary>
    private Keywords GetIndex(string keyword)
    {
        Utils.CheckArgumentNull(keyword, "keyword");
        object index;
        if (Utils.TryGetValue(keywords, keyword, out index))
            return (Keywords)index;
        throw new NotSupportedException(ErrorMessages.GetString("KeywordNotSupported", keyword));
    }

    ///<summary>
    /// Returns a collection of properties for this object instance.
    /// </summary>
    ///
    /// <param name="propertyDescriptors">The base descriptor.</param>
    ///
    /// <remarks>
    /// <para>The <see cref="GetProperties"/> method ensures that the <see cref="PropertyDescriptor.IsReadOnly"/> property is set correctly for
    /// the <see cref="IntegratedSecurity"/>, <see cref="Password"/>, and <see cref="UserId"/> properties.</para>
    /// </remarks>
    protected override void GetProperties(Hashtable propertyDescriptors)
    {
        // Only the descriptors for Integrated Security, Password and User Id are replaced with
        // SecurePropertyDescriptor; every other property is skipped here and left to the base
        // implementation.
        foreach (PropertyDescriptor prop in TypeDescriptor.GetProperties(this, true))
        {
            bool serializeProp = false;
            bool readOnly = false;

            string displayName = prop.DisplayName;
            if ("Integrated Security" == displayName)
            {
                // For Integrated Security, serialization with default values is switched on and
                // the original read-only flag is kept. Password and User Id are always made
                // writable.
                serializeProp = true;
                readOnly = prop.IsReadOnly;
            }
            else if (("Password" == displayName) ||
                     ("User Id" == displayName)
                    )
            {
                readOnly = false;
            }
            else
            {
                continue;
            }

            Attribute[] attributes = GetAttributeArrayFromCollection(prop.Attributes);

            SecurePropertyDescriptor pdPrompt = new SecurePropertyDescriptor(prop.Name, prop.ComponentType, prop.PropertyType, readOnly, attributes);
            pdPrompt.SetSerializePropWithDefaultValues(serializeProp);

            // Entries are keyed by display name. base.GetProperties runs afterwards and receives
            // the same table, so these entries are already present when it fills in the others.
            propertyDescriptors[displayName] = pdPrompt;
        }

        base.GetProperties(propertyDescriptors);
    }

    /// <summary>
    /// Removes a specific key from the <see cref="PgSqlConnectionStringBuilder"/> instance.
    /// </summary>
    ///
    /// <param name="keyword">The key to locate in the <see cref="PgSqlConnectionStringBuilder"/>.</param>
    ///
    /// <returns>true if the <see cref="PgSqlConnectionStringBuilder"/> contains an element that has the specified key.. Otherwise, false.</returns>
    ///
    public override bool Remove(string keyword)
    {
        Utils.CheckArgumentNull(keyword, "keyword");
        object index;
        if (Utils.TryGetValue(keywords, keyword, out index))
        {
            // The base entry is removed under the canonical name, because that is how the setters
            // stored it. This returns true for any supported keyword, even one that was never set.
            base.Remove(validKeywords[(int)index]);
            Reset((Keywords)index);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Puts one typed field back to the default that the constructor assigns. Proxy values are
    /// reset on the shared proxyOptions object, with port 3128 matching its initializer.
    /// </summary>
    private void Reset(Keywords index)
    {
        switch (index)
        {
            case Keywords.Pooling:
                pooling = true;
                return;
            case Keywords.MinPoolSize:
                minPoolSize = 0;
                return;
            case Keywords.MaxPoolSize:
                maxPoolSize = 100;
                return;
            case Keywords.ConnectionLifetime:
                connectionLifetime = 0;
                return;
            case Keywords.UserId:
                userId = "";
                return;
            case Keywords.Password:
                password = "";
                return;
            case Keywords.Host:
                host = "";
                return;
            case Keywords.Database:
                database = "";
                return;
            case Keywords.Port:
                port = 5432;
                return;
            case Keywords.ConnectionTimeout:
                connectionTimeout = 15;
                return;
            case Keywords.DefaultCommandTimeout:
                defaultCommandTimeout = 30;
                return;
            case Keywords.Charset:
                charset = "";
                return;
            case Keywords.Unicode:
                unicode = false;
                return;
            case Keywords.Protocol:
                protocol = ProtocolVersion.Undefined;
                return;
            case Keywords.PersistSecurityInfo:
                persistSecurityInfo = false;
                return;
            case Keywords.IntegratedSecurity:
                integratedSecurity = false;
                return;
            case Keywords.SslMode:
                sslMode = SslMode.Disable;
                return;
            case Keywords.SslCipherList:
                sslCipherList = "";
                return;
            case Keywords.SslCACert:
                sslCACert = "";
                return;
            case Keywords.SslCert:
                sslCert = "";
                return;
            case Keywords.SslKey:
                sslKey = "";
                return;
            case Keywords.ProxyHost:
                proxyOptions.Host = "";
                return;
            case Keywords.ProxyPort:
                proxyOptions.Port = 3128;
                return;
            case Keywords.ProxyUser:
                proxyOptions.User = "";
                return;
            case Keywords.ProxyPassword:
                proxyOptions.Password = "";
                return;
            case Keywords.Enlist:
                enlist = true;
                return;
            case Keywords.TransactionScopeLocal:
                transactionScopeLocal = false;
                return;
            case Keywords.AllowDateTimeOffset:
                allowDateTimeOffset = false;
                return;
            case Keywords.Schema:
                schema = "";
                return;
            case Keywords.KeepAlive:
                keepAlive = 0;
                return;
            case Keywords.UnpreparedExecute:
                unpreparedExecute = false;
                return;
            case Keywords.IgnoreUnnamedParameters:
                ignoreUnnamedParameters = false;
                return;
            case Keywords.DefaultFetchAll:
                defaultFetchAll = true;
                return;
            case Keywords.ApplicationName:
                applicationName = "";
                return;
            case Keywords.ValidateConnection:
                validateConnection = false;
                return;
            case Keywords.InitializationCommand:
                initializationCommandInternal = "";
                return;
            case Keywords.RunOnceCommand:
                // This also empties runOnceCommandInternal, which the constructor leaves
                // unassigned.
                runOnceCommandInternal = "";
                return;
            case Keywords.TransactionErrorBehavior:
                transactionErrorBehavior = TransactionErrorBehavior.None;
                return;
            case Keywords.JoinStatementNotices:
                joinStatementNotices = true;
                return;
        }
        throw new NotSupportedException(ErrorMessages.GetString("KeywordNotSupported", validKeywords[(int)index]));
    }

    /// <summary>
    /// Indicates whether or not the keyword will be serialized when the <see cref="PgSqlConnectionStringBuilder"/> instance's
    /// ConnectionString property is generated.
    /// </summary>
    ///
    /// <param name="keyword">The keyword to check for</param>
    ///
    /// <returns>true if the <see cref="PgSqlConnectionStringBuilder"/> contains the element and should be serialized; otherwise, false.</returns>
    ///
    public override bool ShouldSerialize(string keyword)
    {
        Utils.CheckArgumentNull(keyword, "keyword");
        object index;
        // A synonym is translated to its canonical name before the base lookup, since the base
        // dictionary stores only canonical names.
        return (Utils.TryGetValue(keywords, keyword, out index) && base.ShouldSerialize(validKeywords[(int)index]));
    }

    /// <summary>
    /// Retrieves a value corresponding to the supplied key from this <see cref="PgSqlConnectionStringBuilder"/>.
    /// </summary>
    ///
    /// <param name="keyword">The keyword of the value to retrieve.</param>
    /// <param name="value">The value to be retrieved.</param>
    ///
    /// <returns>true if keyword was found within the connection string, false otherwise.</returns>
    ///
    /// <remarks>
    /// <para><b>TryGetValue</b> can be called even if <b>keyword</b> is not supported.</para>
    /// </remarks>
    public override bool TryGetValue(string keyword, out Object value)
    {
        // Returns true for any supported keyword even if it was never set, giving the current or
        // default typed value. An unknown keyword gives false and null instead of throwing.
        object index;
        if (Utils.TryGetValue(keywords, keyword, out index))
        {
            value = GetAt((Keywords)index);
            return true;
        }
        value = null;
        return false;
    }

    /// <summary>
    /// Gets an ICollection that contains the values of keys supported by this instance.
    /// </summary>
    ///
    /// <value>The ICollection that contains the values of keys in the <see cref="PgSqlConnectionStringBuilder"/>.</value>
    ///
    public override ICollection Keys
    {
        get
        {
            // This returns the static canonical-name array itself, so it lists every supported
            // keyword, set or not.
            return validKeywords;
        }
    }

    /// <summary>
    /// Gets an ICollection that contains the values in the <see cref="PgSqlConnectionStringBuilder"/>.
    /// </summary>
    ///
    /// <value>ICollection that contains the values in the PgSqlConnectionStringBuilder.</value>
    ///
    public override ICollection Values
    {
        get
        {
            // Values come in the same order as Keys, one typed value per canonical keyword.
            object[] values = new object[validKeywords.Length];
            for (int i = 0; i < validKeywords.Length; ++i)
            {
                values[i] = GetAt((Keywords)i);
            }
            return values;
        }
    }

    /// <summary>
    /// Accepts the enum itself, or text matched case-insensitively. An empty string maps to
    /// Undefined, "2" or "ver20" to Ver20, and "3" or "ver30" to Ver30; anything else throws
    /// ArgumentException.
    /// </summary>
    internal static ProtocolVersion ConvertToProtocol(object value)
    {
        if (value is ProtocolVersion)
            return (ProtocolVersion)value;

        string str = Utils.ToLowerInvariant(ValueConverter.ToString(value));
        switch (str)
        {
            case "":
            case "undefined":
                return ProtocolVersion.Undefined;
            case "2":
            case "ver20":
                return ProtocolVersion.Ver20;
            case "3":
            case "ver30":
                return ProtocolVersion.Ver30;
        }
        throw new ArgumentException(ErrorMessages.GetString("InvalidProtocol"));
    }

    /// <summary>
    /// Undefined is written as an empty string, which ConvertToProtocol reads back as Undefined, so
    /// a round trip keeps the value. An enum value outside the three listed throws.
    /// </summary>
    internal static string ProtocolToString(ProtocolVersion value)
    {
        switch (value)
        {
            case ProtocolVersion.Ver20:
                return "2";
            case ProtocolVersion.Ver30:
                return "3";
            default:
                if (value == ProtocolVersion.Undefined)
                    return "";
                break;
        }
        throw new ArgumentException(ErrorMessages.GetString("InvalidProtocolValue"));
    }

    /// <summary>
    /// An empty string, "0" or "none" gives None; "1", "rollbacktransaction" or "rollback
    /// transaction" gives RollbackTransaction. Matching ignores case, and any other text throws.
    /// </summary>
    internal static TransactionErrorBehavior ConvertToTransactionErrorBehavior(object value)
    {
        if (value is TransactionErrorBehavior)
            return (TransactionErrorBehavior)value;

        string str = Utils.ToLowerInvariant(ValueConverter.ToString(value));
        switch (str)
        {
            case "":
            case "0":
            case "none":
                return TransactionErrorBehavior.None;
            case "1":
            case "rollbacktransaction":
            case "rollback transaction":
                return TransactionErrorBehavior.RollbackTransaction;
        }
        throw new ArgumentException(String.Format("Can not determine transaction error behavior: {0}.", ValueConverter.ToString(value)));
    }

    /// <summary>
    /// None is written as an empty string, which ConvertToTransactionErrorBehavior reads back as
    /// None.
    /// </summary>
    internal static string TransactionErrorBehaviorToString(TransactionErrorBehavior value)
    {
        switch (value)
        {
            case TransactionErrorBehavior.None:
                return "";
            case TransactionErrorBehavior.RollbackTransaction:
                return "RollbackTransaction";
        }
        throw new ArgumentException("Transaction error behavior is invalid.");
    }

    internal static SslMode ConvertToSslMode(object value)
    {
        if (value is SslMode)
            return (SslMode)value;

        // This uses culture-sensitive ToLower, unlike the invariant lowering used by the other
        // converters. Only the four listed names are accepted.
        switch (ValueConverter.ToString(value).ToLower())
        {
            case "allow":
                return SslMode.Allow;
            case "disable":
                return SslMode.Disable;
            case "prefer":
                return SslMode.Prefer;
            case "require":
                return SslMode.Require;
        }
        throw new ArgumentException(ErrorMessages.GetString("InvalidSslMode"));
    }

    internal static string SslModeToString(SslMode value)
    {
        switch (value)
        {
            case SslMode.Allow:
                return "Allow";
            case SslMode.Disable:
                return "Disable";
            case SslMode.Prefer:
                return "Prefer";
            case SslMode.Require:
                return "Require";
        }
        throw new ArgumentException(ErrorMessages.GetString("InvalidSslModeValue"));
    }

    /// <summary>
    /// Gets or sets the value associated with the specified key.
    /// </summary>
    ///
    /// <param name="keyword"></param>
    ///
    /// <value>The value in the PgSqlConnectionStringBuilder.</value>
    ///
    /// <remarks>
    /// <para><b>Item (get)</b> can be called even if <b>keyword</b> is not supported.</para>
    /// </remarks>
    public override object this[string keyword]
    {
        get
        {
            // An unknown keyword throws NotSupportedException here, even on get.
            Keywords index = GetIndex(keyword);
            return GetAt(index);
        }
        set
        {
            // Assigning null removes the keyword, which resets its field to the default, instead
            // of storing a null.
            if (value != null)
            {
                // Each case converts the raw value (often text from the parsed string) to the
                // property's type and assigns it through the property, so the base dictionary and
                // the field are updated together.
                switch (GetIndex(keyword))
                {
                    case Keywords.Pooling:
                        Pooling = ValueConverter.ToBoolean(value);
                        break;
                    case Keywords.MinPoolSize:
                        MinPoolSize = ValueConverter.ToInt32(value);
                        break;
                    case Keywords.MaxPoolSize:
                        MaxPoolSize = ValueConverter.ToInt32(value);
                        break;
                    case Keywords.ConnectionLifetime:
                        ConnectionLifetime = ValueConverter.ToInt32(value);
                        break;
                    case Keywords.UserId:
                        UserId = ValueConverter.ToString(value);
                        break;
                    case Keywords.Password:
                        Password = ValueConverter.ToString(value);
                        break;
                    case Keywords.Host:
                        Host = ValueConverter.ToString(value);
                        break;
                    case Keywords.Database:
                        Database = ValueConverter.ToString(value);
                        break;
                    case Keywords.Port:
                        Port = ValueConverter.ToInt32(value);
                        break;
                    case Keywords.ConnectionTimeout:
                        ConnectionTimeout = ValueConverter.ToInt32(value);
                        break;
                    case Keywords.DefaultCommandTimeout:
                        DefaultCommandTimeout = ValueConverter.ToInt32(value);
                        break;
                    case Keywords.Charset:
                        Charset = ValueConverter.ToString(value);
                        break;
                    case Keywords.Unicode:
                        Unicode = ValueConverter.ToBoolean(value);
                        break;
                    case Keywords.Protocol:
                        Protocol = ConvertToProtocol(value);
                        break;
                    case Keywords.Schema:
                        Schema = ValueConverter.ToString(value);
                        break;
                    case Keywords.PersistSecurityInfo:
                        PersistSecurityInfo = ValueConverter.ToBoolean(value);
                        break;
                    case Keywords.IntegratedSecurity:
                        IntegratedSecurity = ValueConverter.ToBoolean(value);
                        break;
                    case Keywords.SslMode:
                        SslMode = ConvertToSslMode(value);
                        break;
                    case Keywords.SslCipherList:
                        SslCipherList = ValueConverter.ToString(value);
                        break;
                    case Keywords.SslCACert:
                        SslCACert = ValueConverter.ToString(value);
                        break;
                    case Keywords.SslCert:
                        SslCert = ValueConverter.ToString(value);
                        break;
                    case Keywords.SslKey:
                        SslKey = ValueConverter.ToString(value);
                        break;
                    case Keywords.ProxyHost:
                        ProxyHost = ValueConverter.ToString(value);
                        break;
                    case Keywords.ProxyPort:
                        ProxyPort = ValueConverter.ToInt32(value);
                        break;
                    case Keywords.ProxyUser:
                        ProxyUser = ValueConverter.ToString(value);
                        break;
                    case Keywords.ProxyPassword:
                        ProxyPassword = ValueConverter.ToString(value);
                        break;
                    case Keywords.Enlist:
                        Enlist = ValueConverter.ToBoolean(value);
                        break;
                    case Keywords.TransactionScopeLocal:
                        TransactionScopeLocal = ValueConverter.ToBoolean(value);
                        break;
                    case Keywords.AllowDateTimeOffset:
                        AllowDateTimeOffset = ValueConverter.ToBoolean(value);
                        break;
                    case Keywords.KeepAlive:
                        KeepAlive = ValueConverter.ToInt32(value);
                        break;
                    case Keywords.UnpreparedExecute:
                        UnpreparedExecute = ValueConverter.ToBoolean(value);
                        break;
                    case Keywords.IgnoreUnnamedParameters:
                        IgnoreUnnamedParameters = ValueConverter.ToBoolean(value);
                        break;
                    case Keywords.DefaultFetchAll:
                        DefaultFetchAll = ValueConverter.ToBoolean(value);
                        break;
                    case Keywords.ApplicationName:
                        ApplicationName = ValueConverter.ToString(value);
                        break;
                    case Keywords.ValidateConnection:
                        ValidateConnection = ValueConverter.ToBoolean(value);
                        break;
                    case Keywords.InitializationCommand:
                        InitializationCommand = ValueConverter.ToString(value);
                        break;
                    case Keywords.RunOnceCommand:
                        RunOnceCommand = ValueConverter.ToString(value);
                        break;
                    case Keywords.TransactionErrorBehavior:
                        TransactionErrorBehavior = ConvertToTransactionErrorBehavior(value);
                        break;
                    case Keywords.JoinStatementNotices:
                        JoinStatementNotices = ValueConverter.ToBoolean(value);
                        break;
                    default:
                        // This is reached only if a member has no case above; GetIndex has already
                        // rejected unknown names.
                        throw new NotSupportedException(ErrorMessages.GetString("KeywordNotSupported", keyword));
                }
            }
            else
            {
                Remove(keyword);
            }
        }
    }

    /// <summary>
    /// Gets a value indicating whether the <see cref="PgSqlConnectionStringBuilder"/> has a fixed size.
    /// </summary>
    ///
    /// <value>true if the <see cref="PgSqlConnectionStringBuilder"/> has a fixed size; otherwise, false.</value>
    ///
    [Browsable(false)]
    public override bool IsFixedSize
    {
        get
        {
            // Reports a fixed size because the set of keys is the fixed keyword table; keys can be
            // reset but not added beyond it.
            return true;
        }
    }

    private bool pooling;
    private int minPoolSize;
    private int maxPoolSize;
    private int connectionLifetime;
    /// <summary>
    /// Proxy settings live in this object rather than in separate fields. Its port starts at 3128,
    /// which Reset restores.
    /// </summary>
    private Devart.Common.ProxyOptions proxyOptions = new ProxyOptions(String.Empty, 3128, String.Empty, String.Empty);
    private string userId;
    private string password;
    private string host;
    private string database;
    private string charset;
    private int port;
    private int connectionTimeout;
    private int defaultCommandTimeout;
    private bool unicode;
    private ProtocolVersion protocol;
    private string schema;
    private bool persistSecurityInfo;
        private bool integratedSecurity;
        private SslMode sslMode;
        private string sslCipherList;
        private string sslCACert;
        private string sslCert;
        private string sslKey;
        private bool enlist;

    private bool transactionScopeLocal;
    private bool allowDateTimeOffset;
    private int keepAlive;
    private bool unpreparedExecute;
    private bool ignoreUnnamedParameters;

    private string applicationName;
    private bool defaultFetchAll;
    private bool validateConnection;
        private TransactionErrorBehavior transactionErrorBehavior;

        private bool joinStatementNotices;


    /// <summary>
    /// Gets or sets a value indicating whether connection pooling is used.
    /// </summary>
    ///
    /// <value>true to use connection pooling; otherwise, false.</value>
    ///
    [Category("Pooling")]
    [DisplayName("Pooling")]
    [DescriptionKey("DbConnectionString_Pooling")]
    [RefreshProperties(RefreshProperties.All)]
    public bool Pooling
    {
        get
        {
            return pooling;
        }
        set
        {
            // SetValue is called before the field is assigned, so if the base store rejects the
            // value the field keeps its old value.
            SetValue("Pooling", value);
            pooling = value;
        }
    }

    /// <summary>
    /// Gets or sets a value indicating the minimum connection pool size.
    /// </summary>
    ///
    /// <value>A value indicating the minimum connection pool size.</value>
    ///
    [Category("Pooling")]
    [DisplayName("Min Pool Size")]
    [DescriptionKey("DbConnectionString_MinPoolSize")]
    [RefreshProperties(RefreshProperties.All)]
    public int MinPoolSize
    {
        get
        {
            return minPoolSize;
        }
        set
        {
            SetValue("Min Pool Size", value);
            minPoolSize = value;
        }
    }

    /// <summary>
    /// Gets or sets a value indicating the maximum connection pool size.
    /// </summary>
    ///
    /// <value>A value indicating the maximum connection pool size.</value>
    ///
    [Category("Pooling")]
    [DisplayName("Max Pool Size")]
    [DescriptionKey("DbConnectionString_MaxPoolSize")]
    [RefreshProperties(RefreshProperties.All)]
    public int MaxPoolSize
    {
        get
        {
            return maxPoolSize;
        }
        set
        {
            SetValue("Max Pool Size", value);
            maxPoolSize = value;
        }
    }

    /// <summary>
    /// Gets or sets a value indicating the maximum duration in seconds that a connection can exist.
    /// </summary>
    ///
    /// <value>A value indicating the maximum duration in seconds that a connection can exist.</value>
    ///
    [Category("Pooling")]
    [DisplayName("Connection Lifetime")]
    [DescriptionKey("DbConnectionString_ConnectionLifetime")]
    [RefreshProperties(RefreshProperties.All)]
    public int ConnectionLifetime
    {
        get
        {
            return connectionLifetime;
        }
        set
        {
            SetValue("Connection Lifetime", value);
            connectionLifetime = value;
        }
    }

    /// <summary>
    /// Gets or sets a value indicating the user name to connect to the PostgreSQL server.
    /// </summary>
    ///
    /// <value>A value indicating the user name to connect to the PostgreSQL server.</value>
    ///
    [Category("Security")]
    [DisplayName("User Id")]
    [DescriptionKey("DbConnectionString_UserId")]
    [RefreshProperties(RefreshProperties.All)]
    public string UserId
    {
        get
        {
            return userId;
        }
        set
        {
            SetValue("User Id", value);
            userId = value;
        }
    }

    /// <summary>
    /// Gets or sets a value indicating the password to connect to the PostgreSQL server.
    /// </summary>
    ///
    /// <value>A value indicating the password to connect to the PostgreSQL server.</value>
    ///
    [Category("Security")]
    [DisplayName("Password")]
    [DescriptionKey("DbConnectionString_Password")]
    [PasswordPropertyText(true)]
    [RefreshProperties(RefreshProperties.All)]
    public string Password
    {
        get
        {
            return password;
        }
        set
        {
            SetValue("Password", value);
            password = value;
        }
    }

    /// <summary>
    /// Gets or sets a value indicating the PostgreSQL server address.
    /// </summary>
    ///
    /// <value>A value indicating the PostgreSQL server address.</value>
    /// <remarks>
    /// <para>This option defines the address of a PostgreSQL server</para>
    /// </remarks>
    [Editor("Devart.Data.PostgreSql.Design.PgSqlConnectionHostEditor, Devart.Data.PostgreSql.Design, Version=6.1.85.0, Culture=neutral, PublicKeyToken=09af7300eec23701", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [Category("Source")]
    [DisplayName("Host")]
    [DescriptionKey("DbConnectionString_Host")]
    [RefreshProperties(RefreshProperties.All)]
    public string Host
    {
        get
        {
            return host;
        }
        set
        {
            SetValue("Host", value);
            host = value;
        }
    }

    /// <summary>
    /// Gets or sets a value indicating the default database.
    /// </summary>
    ///
    /// <value>A value indicating the default database.</value>
    ///
    [Editor("Devart.Data.PostgreSql.Design.PgSqlConnectionStringBuilderDatabaseEditor, Devart.Data.PostgreSql.Design, Version=6.1.85.0, Culture=neutral, PublicKeyToken=09af7300eec23701", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [Category("Source")]
    [DisplayName("Database")]
    [DescriptionKey("DbConnectionString_Database")]
    [RefreshProperties(RefreshProperties.All)]
    public string Database
    {
        get
        {
            return database;
        }
        set
        {
            SetValue("Database", value);
            database = value;
        }
    }

    /// <summary>
    /// Gets or sets a value indicating the PostgreSQL server port.
    /// </summary>
    ///
    /// <value>A value indicating the PostgreSQL server port number.</value>
    ///
    [DefaultValue(5432)]
    [Category("Source")]
    [DisplayName("Port")]
    [DescriptionKey("DbConnectionString_Port")]
    [RefreshProperties(RefreshProperties.All)]
    public int Port
    {
        get
        {
            return port;
        }
        set
        {
            SetValue("Port", value);
            port = value;
        }
    }

    /// <summary>
    /// Gets or sets a value indicating a connection timeout.
    /// </summary>
    ///
    /// <value>A value indicating the connection timeout.</value>
    ///
    [Category("Initialization")]
    [DisplayName("Connection Timeout")]
    [DescriptionKey("DbConnectionString_ConnectionTimeout")]
    [RefreshProperties(RefreshProperties.All)]
    public int ConnectionTimeout
    {
        get
        {
            return connectionTimeout;
        }
        set
        {
            SetValue("Connection Timeout", value);
            connectionTimeout = value;
        }
    }

    /// <summary>
    /// Gets or sets the default command timeout.
    /// </summary>
    ///
    /// <value>The default amount of time (in seconds) to wait for a command to execute.</value>
    ///
    [Category("Initialization")]
    [DisplayName("Default Command Timeout")]
    [DescriptionKey("DbConnectionString_DefaultCommandTimeout")]
    [RefreshProperties(RefreshProperties.All)]
    public int DefaultCommandTimeout
    {
        get
        {
            return defaultCommandTimeout;
        }
        set
        {
            SetValue("Default Command Timeout", value);
            defaultCommandTimeout = value;
        }
    }

    /// <summary>
    /// Gets or sets the connection charset.
    /// </summary>
    ///
    /// <value>A value indicating the charset used when communicating with a PostgreSQL server.</value>
    ///
    [Category("Initialization")]
    [DisplayName("Character Set")]
    [Editor("Devart.Data.PostgreSql.Design.PgSqlConnectionStringBuilderCharSetEditor, Devart.Data.PostgreSql.Design, Version=6.1.85.0, Culture=neutral, PublicKeyToken=09af7300eec23701", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [DescriptionKey("DbConnectionString_CharSet")]
    [RefreshProperties(RefreshProperties.All)]
    public string Charset
    {
        get
        {
            return charset;
        }
        set
        {
            SetValue("Character Set", value);
            this.charset = value;
        }
    }

    /// <summary>
    /// Gets or sets a value indicating the protocol to connect to the PostgreSQL server.
    /// </summary>
    ///
    /// <value>A value indicating the protocol to connect to the PostgreSQL server.</value>
    ///
    [Category("Initialization")]
    [DisplayName("Protocol")]
    [DescriptionKey("DbConnectionString_Protocol")]
    [RefreshProperties(RefreshProperties.All)]
    public ProtocolVersion Protocol
    {
        get
        {
            return protocol;
        }
        set
        {
            // The enum is stored as its string form ("2", "3" or empty), and an out-of-range value
            // throws before the field changes.
            SetValue("Protocol", ProtocolToString(value));
            protocol = value;
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the connection uses UNICODE for database objects name to communicate with a PostgreSQL server.
    /// </summary>
    ///
    /// <value>A value indicating whether the connection uses UNICODE for database objects name to communicate with a PostgreSQL server.</value>
    ///
    [Category("Initialization")]
    [DisplayName("Unicode")]
    [DescriptionKey("DbConnectionString_Unicode")]
    [RefreshProperties(RefreshProperties.All)]
    public bool Unicode
    {
        get
        {
            return unicode;
        }
        set
        {
            SetValue("Unicode", value);
            this.unicode = value;
        }
    }

    /// <summary>
    /// Gets or sets a initial database schema.
    /// </summary>
    ///
    /// <value>A initial database schema.</value>
    ///
    [Editor("Devart.Data.PostgreSql.Design.PgSqlConnectionStringBuilderInitialSchemaEditor, Devart.Data.PostgreSql.Design, Version=6.1.85.0, Culture=neutral, PublicKeyToken=09af7300eec23701", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [Category("Source")]
    [DisplayName("Initial Schema")]
    [DescriptionKey("DbConnectionString_InitialSchema")]
    [RefreshProperties(RefreshProperties.All)]
    public string Schema
    {
        get
        {
            return schema;
        }
        set
        {
            SetValue("Initial Schema", value);
            this.schema = value;
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether retrieve password or not after opening the connection.
    /// </summary>
    ///
    /// <value>true to retrieve password; otherwise, false.</value>
    ///
    [Category("Security")]
    [DisplayName("Persist Security Info")]
    [DescriptionKey("DbConnectionString_PersistSecurityInfo")]
    [RefreshProperties(RefreshProperties.All)]
    public bool PersistSecurityInfo
    {
        get
        {
            return persistSecurityInfo;
        }
        set
        {
            SetValue("Persist Security Info", value);
            this.persistSecurityInfo = value;
        }
    }

    /// <summary>
    /// Gets or sets a boolean value that indicates whether integrated security is used to connect.
    /// </summary>
    ///
    /// <value>A boolean value that indicates whether integrated security is used to connect.</value>
    ///
    [Category("Security")]
    [DisplayName("Integrated Security")]
    [DescriptionKey("PgSqlConnectionString_IntegratedSecurity")]
    [RefreshProperties(RefreshProperties.All)]
    public bool IntegratedSecurity
    {
        get
        {
            return integratedSecurity;
        }
        set
        {
            SetValue("Integrated Security", value);
            this.integratedSecurity = value;
        }
    }

    /// <summary>
    /// Gets or sets a value indicating SSL mode used when connecting to a PostgreSQL server.
    /// </summary>
    ///
    /// <value>A value indicating SSL mode used when connecting to a PostgreSQL server.</value>
    ///
    [Category("SSL")]
    [DisplayName("SSLMode")]
    [DescriptionKey("SslOptions_SSLMode")]
    [RefreshProperties(RefreshProperties.All)]
    public SslMode SslMode
    {
        get
        {
            return sslMode;
        }
        set
        {
            // The stored text is the capitalised name, for example "Require", which
            // ConvertToSslMode parses back without regard to case.
            SetValue("SSLMode", SslModeToString(value));
            sslMode = value;
        }
    }

    /// <summary>
    /// Gets or sets a value indicating SSL Cipher List.
    /// </summary>
    ///
    /// <value>A value indicating SSL Cipher List.</value>
    ///
    [Category("SSL")]
    [DisplayName("SSL Cipher List")]
    [DescriptionKey("SslOptions_CipherList")]
    [RefreshProperties(RefreshProperties.All)]
    public string SslCipherList
    {
        get
        {
            return sslCipherList;
        }
        set
        {
            SetValue("SSL Cipher List", value);
            sslCipherList = value;
        }
    }

    /// <summary>
    /// Gets or sets a value indicating SSL CA certificate file.
    /// </summary>
    ///
    /// <value>A value indicating SSL CA certificate file.</value>
    ///
    [Category("SSL")]
    [DisplayName("SSL CA Cert")]
    [Editor("Devart.Data.PostgreSql.Design.PgSqlConnectionStringBuilderSslCACertEditor, Devart.Data.PostgreSql.Design, Version=6.1.85.0, Culture=neutral, PublicKeyToken=09af7300eec23701", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [DescriptionKey("SslOptions_CACert")]
    [RefreshProperties(RefreshProperties.All)]
    public string SslCACert
    {
        get
        {
            return sslCACert;
        }
        set
        {
            SetValue("SSL CA Cert", value);
            sslCACert = value;
        }
    }

    /// <summary>
    /// Gets or sets a value indicating client SSL certificate file.
    /// </summary>
    ///
    /// <value>A value indicating client SSL certificate file.</value>
    ///
    [Category("SSL")]
    [DisplayName("SSL Cert")]
    [Editor("Devart.Data.PostgreSql.Design.PgSqlConnectionStringBuilderSslCertEditor, Devart.Data.PostgreSql.Design, Version=6.1.85.0, Culture=neutral, PublicKeyToken=09af7300eec23701", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [DescriptionKey("SslOptions_Cert")]
    [RefreshProperties(RefreshProperties.All)]
    public string SslCert
    {
        get
        {
            return sslCert;
        }
        set
        {
            SetValue("SSL Cert", value);
            sslCert = value;
        }
    }

    /// <summary>
    /// Gets or sets a value indicating client SSL key file.
    /// </summary>
    ///
    /// <value>A value indicating client SSL key file.</value>
    ///
    [Category("SSL")]
    [DisplayName("SSL Key")]
    [Editor("Devart.Data.PostgreSql.Design.PgSqlConnectionStringBuilderSslKeyEditor, Devart.Data.PostgreSql.Design, Version=6.1.85.0, Culture=neutral, PublicKeyToken=09af7300eec23701", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [DescriptionKey("SslOptions_Key")]
    [RefreshProperties(RefreshProperties.All)]
    public string SslKey
    {
        get
        {
            return sslKey;
        }
        set
        {
            SetValue("SSL Key", value);
            sslKey = value;
        }
    }

    /// <summary>
    /// Gets or sets a value indicating the proxy server to connect to the database.
    /// </summary>
    ///
    /// <value>A value indicating the proxy server to connect to the database.</value>
    ///
    [Category("Proxy Options")]
    [DisplayName("Proxy Host")]
    [DescriptionKey("ProxyOptions_Host")]
    [RefreshProperties(RefreshProperties.All)]
    public string ProxyHost
    {
        get
        {
            return proxyOptions.Host;
        }
        set
        {
            // These four setters write through to proxyOptions rather than to separate fields.
            SetValue("Proxy Host", value);
            proxyOptions.Host = value;
        }
    }

    /// <summary>
    /// Gets or sets a value indicating the port number of the proxy server to connect to.
    /// </summary>
    ///
    /// <value>A value indicating the port number of the proxy server to connect to.</value>
    ///
    [Category("Proxy Options")]
    [DisplayName("Proxy Port")]
    [DescriptionKey("ProxyOptions_Port")]
    [RefreshProperties(RefreshProperties.All)]
    public int ProxyPort
    {
        get
        {
            return proxyOptions.Port;
        }
        set
        {
            SetValue("Proxy Port", value);
            proxyOptions.Port = value;
        }
    }

    /// <summary>
    /// Gets or sets a value indicating the user's name of the proxy server to connect to.
    /// </summary>
    ///
    /// <value>A value indicating the user's name of the proxy server to connect to.</value>
    ///
    [Category("Proxy Options")]
    [DisplayName("Proxy User")]
    [DescriptionKey("ProxyOptions_User")]
    [RefreshProperties(RefreshProperties.All)]
    public string ProxyUser
    {
        get
        {
            return proxyOptions.User;
        }
        set
        {
            SetValue("Proxy User", value);
            proxyOptions.User = value;
        }
    }

    /// <summary>
    /// Gets or sets a value indicating the password used to connect to the proxy server.
    /// </summary>
    ///
    /// <value>A value indicating the password used to connect to the proxy server.</value>
    ///
    [Category("Proxy Options")]
    [DisplayName("Proxy Password")]
    [DescriptionKey("ProxyOptions_Password")]
    [RefreshProperties(RefreshProperties.All)]
    public string ProxyPassword
    {
        get
        {
            return proxyOptions.Password;
        }
        set
        {
            SetValue("Proxy Password", value);
            proxyOptions.Password = value;
        }
    }

    /// <summary>
    /// Gets or sets a value indicates that when the connection is opened, it attempts to enlist in the current Transaction
    /// automatically if a System.Transactions.TransactionScope exists.
    /// </summary>
    [Category("Behaviour")]
    [DisplayName("Enlist")]
    [DescriptionKey("DbConnectionString_Enlist")]
    [RefreshProperties(RefreshProperties.All)]
    public bool Enlist
    {
        get { return enlist; }
        set
        {
            SetValue("Enlist", value);
            enlist = value;
        }
    }

    /// <summary>
    /// Gets or sets a Boolean value that indicates whether the PgSqlConnection object will enlist in the current System.Transactions.TransactionScope.
    /// </summary>
    ///
    /// <value>
    /// True if the PgSqlConnection object is to use local transactions when there is no ambient transaction; otherwise, false if the PgSqlConnection object is to use distributed transactions when there is no ambient transaction.
    /// </value>
    ///
    [Category("Behaviour")]
    [DisplayName("Transaction Scope Local")]
    [DescriptionKey("DbConnectionString_TransactionScopeLocal")]
    [RefreshProperties(RefreshProperties.All)]
    public bool TransactionScopeLocal
    {
        get
        {
            return transactionScopeLocal;
        }
        set
        {
            SetValue("Transaction Scope Local", value);
            transactionScopeLocal = value;
        }
    }

    /// <summary>
    /// Gets or sets a value that indicates of the connection uses DateTimeOffset for timestamptz and timestamp with time zone columns.
    /// </summary>
    ///
    /// <value>A value indicating whether DataReader automatically returns DateTimeOffset values for timestamptz and timestamp with time zone columns.</value>
    ///
    [Category("Behaviour")]
    [DisplayName("AllowDateTimeOffset")]
    [DescriptionKey("PgSqlConnectionString_AllowDateTimeOffset")]
    [RefreshProperties(RefreshProperties.All)]
    public bool AllowDateTimeOffset
    {
        get
        {
            return allowDateTimeOffset;
        }
        set
        {
            SetValue("AllowDateTimeOffset", value);
            this.allowDateTimeOffset = value;
        }
    }

    /// <summary>
    /// Gets or sets a keep alive time (in seconds) of an idle connection.
    /// </summary>
    ///
    /// <value>The keep alive time (in seconds) of an idle connection.</value>
    ///
    [DefaultValue(0)]
    [Category("Initialization")]
    [DisplayName("Keep Alive")]
    [DescriptionKey("PgSqlConnectionString_KeepAlive")]
    [RefreshProperties(RefreshProperties.All)]
    public int KeepAlive
    {
        get
        {
            return keepAlive;
        }
        set
        {
            SetValue("Keep Alive", value);
            keepAlive = value;
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the connection will use unprepared execution mode.
    /// </summary>
    ///
    /// <value>A value indicating whether the connection will use unprepared execution mode.</value>
    ///
    [Category("Behaviour")]
    [DisplayName("Unprepared Execute")]
    [DescriptionKey("PgSqlConnectionString_UnpreparedExecute")]
    [RefreshProperties(RefreshProperties.All)]
    public bool UnpreparedExecute
    {
        get
        {
            return unpreparedExecute;
        }
        set
        {
            SetValue("Unprepared Execute", value);
            unpreparedExecute = value;
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether ADO.NET constructions such as "?" are ignored in the query.
    /// </summary>
    ///
    /// <value>A value indicating whether ADO.NET constructions such as "?" are ignored in the query.</value>
    ///
    [Category("Behaviour")]
    [DisplayName("Ignore Unnamed Parameters")]
    [DescriptionKey("PgSqlConnectionString_IgnoreUnnamedParameters")]
    [RefreshProperties(RefreshProperties.All)]
    public bool IgnoreUnnamedParameters
    {
        get
        {
            return ignoreUnnamedParameters;
        }
        set
        {
            SetValue("Ignore Unnamed Parameters", value);
            this.ignoreUnnamedParameters = value;
        }
    }

    /// <summary>
    /// Gets or sets the default FetchAll value of commands created for the connection.
    /// </summary>
    ///
    /// <value>The default FetchAll value of commands.</value>
    ///
    [Category("Initialization")]
    [DisplayName("Default FetchAll")]
    [DescriptionKey("PgSqlConnectionString_DefaultFetchAll")]
    [RefreshProperties(RefreshProperties.All)]
    public bool DefaultFetchAll
    {
        get
        {
            return defaultFetchAll;
        }
        set
        {
            SetValue("Default FetchAll", value);
            this.defaultFetchAll = value;
        }
    }

    /// <summary>
    /// Gets or sets a application name connection parameter. See also the system view pg_stat_activity
    /// </summary>
    ///
    /// <value>A value indicating the application name.</value>
    ///
    [Category("Initialization")]
    [DisplayName("ApplicationName")]
    [DescriptionKey("PgSqlConnectionString_ApplicationName")]
    [RefreshProperties(RefreshProperties.All)]
    public string ApplicationName
    {
        get
        {
            return applicationName;
        }
        set
        {
            SetValue("ApplicationName", value);
            this.applicationName = value;
        }
    }

    /// <summary>
    /// Gets or sets a value that indicates of the connection validates open connections before returning them from another connection.
    /// </summary>
    ///
    /// <value>A value indicating whether validate open connections.</value>
    ///
    [Category("Behaviour")]
    [DisplayName("Validate Connection")]
    [DescriptionKey("DbConnectionString_ValidateConnection")]
    [RefreshProperties(RefreshProperties.All)]
    public bool ValidateConnection
    {
        get
        {
            return validateConnection;
        }
        set
        {
            SetValue("Validate Connection", value);
            validateConnection = value;
        }
    }

    /// <summary>
    /// Gets or sets the behavior of transaction after error in command execution.
    /// </summary>
    ///
    /// <value>The behavior of transaction after error in command execution.</value>
    ///
    [Category("Behaviour")]
    [DisplayName("Transaction Error Behavior")]
    [DescriptionKey("PgSqlConnectionString_TransactionErrorBehavior")]
    [RefreshProperties(RefreshProperties.All)]
    public TransactionErrorBehavior TransactionErrorBehavior
    {
        get
        {
            return transactionErrorBehavior;
        }
        set
        {
            // None is stored as an empty string and RollbackTransaction as "RollbackTransaction";
            // an invalid value throws before the field changes.
            SetValue("Transaction Error Behavior", TransactionErrorBehaviorToString(value));
            transactionErrorBehavior = value;
        }
    }

    /// <summary>
    /// Gets or sets a value that indicates whether notice is combined in one exception.
    /// </summary>
    ///
    /// <value>A value that indicates whether notice is combined in one exception.</value>
    ///
    [DefaultValue(true)]
    [Category("Behaviour")]
    [DisplayName("Join Statement Notices")]
    [DescriptionKey("PgSqlConnectionString_JoinStatementNotices")]
    [RefreshProperties(RefreshProperties.All)]
    public bool JoinStatementNotices
    {
        get
        {
            return joinStatementNotices;
        }
        set
        {
            SetValue("Join Statement Notices", value);
            joinStatementNotices = value;
        }
    }

    /// <summary>
    /// Lets a designer serialise a builder as code that calls the string constructor with the
    /// current ConnectionString.
    /// </summary>
    internal sealed class PgSqlConnectionStringBuilderConverter : ExpandableObjectConverter
    {

        public PgSqlConnectionStringBuilderConverter() : base()
        {
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Advertising InstanceDescriptor support is what allows ConvertTo to produce
            // constructor-based code.
            if (typeof(InstanceDescriptor) == destinationType)
                return true;
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context,
            System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == null)
            {
                throw new ArgumentNullException("destinationType");
            }

            if (typeof(InstanceDescriptor) == destinationType)
            {
                PgSqlConnectionStringBuilder options = value as PgSqlConnectionStringBuilder;

                // If the value is not a PgSqlConnectionStringBuilder, the base converter is used
                // instead.
                if (options != null)
                {
                    return ConvertToInstanceDescriptor(options);
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        private InstanceDescriptor ConvertToInstanceDescriptor(PgSqlConnectionStringBuilder options)
        {
            // The instance is rebuilt by calling the (string) constructor, so the connection
            // string must hold every setting that matters; state that is not in the string is
            // lost.
            return new InstanceDescriptor(typeof(PgSqlConnectionStringBuilder).GetConstructor(new Type[] { typeof(string) }), new object[] { options.ConnectionString });
        }
    }
}

}
