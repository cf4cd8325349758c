using Devart.Shell.Common.Utils;

namespace Devart.Shell
{
	/// <summary>
	/// The program's help: its documentation pages, found by a topic's keyword.
	/// </summary>
	public class HelpService
	{
		public bool ShowHelpFromF1Keyword(string keyword)
		{
			return MiscUtils.ShowHelpFromF1Keyword(keyword);
		}
	}
}
