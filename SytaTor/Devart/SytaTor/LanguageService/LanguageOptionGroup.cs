using Devart.Shell;

namespace Devart.SytaTor.LanguageService
{
	/// <summary>
	/// The "Language" options of the SQL editor that the Text Editor > Advanced page edits:
	/// outlining when a file opens, syntax highlighting (of scripts up to HighlightScriptSize bytes,
	/// -1 for any size), SELECT highlighting and underlined syntax errors.
	/// </summary>
	public class LanguageOptionGroup : SimpleOptionGroup
	{
		public LanguageOptionGroup()
		{
			AddOption("OutliningOnFileOpen", true);
			AddOption("CollapseRegions", false);
			AddOption("HighlightSelects", true);
			AddOption("UnderlineSyntaxErrors", true);
			AddOption("SyntaxHighlight", true);
			AddOption("HighlightScriptSize", 5242880);
		}
	}
}
