using System.Globalization;

/// <summary>
/// The culture and SQL dialect a tokenizer uses unless told otherwise.
/// </summary>
internal static class TokenizerDefaults
{
	public static CultureInfo Locale { get { return CultureInfo.InvariantCulture; } }

	public static string Dialect { get { return "PostgreSQL"; } }
}
