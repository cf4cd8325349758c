/// <summary>
/// Holds constant string names that identify the program's modules.
/// </summary>
internal static class ModuleNames
{
    public const string MsSqlModule = "MsSql";
    public const string SchemaComparisonModule = "SqlSchemaComparison";
    public const string ShellModule = "Shell";
}
