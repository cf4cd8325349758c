/*
 * Registers numeric help topic ids for the three connection editor keywords. It does so only when
 * the shell runs as a standalone IDE; in any other IDE type it returns at once.
 */
using Devart.Data.PostgreSql;
using Devart.Shell;
using Devart.Shell.Common;

namespace Devart.SytaTor
{
  internal static class PgSqlHelpKeywordRegistrator
  {
    internal static void Register()
    {
      if (ServiceManager.Shell.IdeType != Devart.Shell.IdeType.Standalone)
        return;

      CommonHelpKeywords.AddKeywordTable(
        new System.Collections.Hashtable()
        {
          { HelpKeywords.ConnectionEditorGeneral, 146 },
          { HelpKeywords.ConnectionEditorAdvanced, 147 },
          { HelpKeywords.ConnectionEditorSecurity, 148 }
        });
    }
  }
}
