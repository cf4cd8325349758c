/*
 * Holds the string keys that name the PostgreSQL provider's dialogs and editors for help lookup.
 * The registrator maps three of them to numeric topic ids.
 */
namespace Devart.SytaTor
{
  internal sealed class HelpKeywords
  {
    public const string ConnectionEditorGeneral = "Devart.SytaTor.PostgreSql.ConnectionEditorGeneral";
    public const string ConnectionEditorAdvanced = "Devart.SytaTor.PostgreSql.ConnectionEditorAdvanced";
    public const string ConnectionEditorSecurity = "Devart.SytaTor.PostgreSql.ConnectionEditorSecurity";
    public const string ConnectionPrompt = "Devart.SytaTor.PostgreSql.ConnectionPrompt";
    public const string ServerBrowseDialog = "Devart.SytaTor.PostgreSql.ServerBrowseDialog";
    public const string ParametersEditor = "Devart.SytaTor.PostgreSql.ParametersEditor";
    public const string SecurityManager = "Devart.SytaTor.PostgreSql.SecurityManager";
    public const string MappingOwnersForm = "Devart.SytaTor.PostgreSql.MappingOwnersForm";

    /// <summary>
    /// The private constructor stops instances being made, so only the constants are used.
    /// </summary>
    private HelpKeywords()
    {
    }
  }
}
