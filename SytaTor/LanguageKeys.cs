/// <summary>
/// Holds constant keys for a provider, a feature and a category.
/// </summary>
internal static class LanguageKeys
{
    public const string MsSqlProvider = "MsSql";
    public const string SchemaComparisonFeature = "SqlSchemaComparison";
    public const string LanguageCategory = "Language";
}
