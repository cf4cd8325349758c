/*
 * Maps message keys to fixed English texts and fills their {n} placeholders only when arguments
 * are given. a is a one-argument shortcut that never formats.
 */
using System.Collections.Generic;

/// <summary>
/// The provider's message texts by key; a key without a text is returned as it is.
/// </summary>
internal static class ErrorMessages
{
	/// <summary>
	/// Keys are matched case-sensitively by the default string comparer.
	/// </summary>
	private static readonly Dictionary<string, string> texts = new Dictionary<string, string>
	{
		{ "ConnMustOpen", "Connection must be opened." },
		{ "CannotConnect", "Cannot connect to server {0}:{1}: {2}" },
		{ "ConnectionBroken", "The connection to the server was lost." },
		{ "SslNotSupported", "The server does not accept SSL connections." },
		{ "SslHandshakeFailed", "The SSL handshake failed." },
		{ "AuthenticationFailedInSslMode", "Authentication failed in SSL mode." },
		{ "ProxyRefused", "The proxy refused the tunnel: {0}" },
		{ "Auth_Method_NotSupported", "The authentication method asked by the server is not supported." },
		{ "Unexpected_Auth_Method", "The server asked for an unknown authentication method." },
		{ "Unexpected_Server_Response", "Unexpected server response." },
		{ "Invald_Update_Status", "Invalid command status: {0}" },
		{ "Bin_Fetch_Not_Supported", "Binary cursors are not supported." },
		{ "CryptNotSupported", "The crypt password method is not supported." },
		{ "GssNotSupported", "Integrated security (GSSAPI/SSPI) is not supported on this platform." },
		{ "DataReaderClosed", "Invalid attempt to {0} when the reader is closed." },
		{ "DataReaderNoData", "No data exists for the row or column." },
		{ "CannotConvert", "Cannot convert the value." },
		{ "KeywordNotSupported", "Keyword not supported: '{0}'." },
		{ "CommandTextEmpty", "CommandText must be set." },
		{ "ParameterNotFound", "Parameter '{0}' is not found in the parameter collection." },
		{ "ReaderIsOpen", "There is already an open DataReader associated with this Connection which must be closed first." },
		{ "NonSequentialColumnAccess", "Invalid attempt to read column {0}; column {1} is the next one in sequential access." },
		{ "NoTransaction", "The transaction has already been committed or rolled back." }
	};

	public static string GetString(string key, params object[] args)
	{
		string text;
		// A null key makes TryGetValue throw ArgumentNullException.
		if (!texts.TryGetValue(key, out text))
			text = key;
		// Formatting happens only when there are arguments. GetString("CannotConnect", "srv",
		// 5432, "refused") gives "Cannot connect to server srv:5432: refused", while
		// GetString("CannotConnect") returns the template with its braces. A text with more
		// placeholders than arguments makes string.Format throw FormatException. An unknown key
		// given arguments is itself used as the format.
		return args == null || args.Length == 0 ? text : string.Format(text, args);
	}

	/// <summary>
	/// Calls GetString with no arguments, so any placeholders come back unfilled.
	/// </summary>
	public static string a(string key)
	{
		return GetString(key);
	}
}

