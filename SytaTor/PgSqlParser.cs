using Devart.SytaTor.LanguageService;

/// <summary>
/// The parser of PostgreSQL text.
/// </summary>
public class PgSqlParser : ISqlParser
{
}
