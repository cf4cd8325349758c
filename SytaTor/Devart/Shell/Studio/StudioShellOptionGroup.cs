namespace Devart.Shell.Studio
{
	/// <summary>
	/// The "Shell" option group of a studio shell.
	/// </summary>
	public class StudioShellOptionGroup : SimpleOptionGroup
	{
		public StudioShellOptionGroup()
		{
			AddOption("CheckUpdatesOnStartup", false);
			AddOption("DefaultHelpType", HelpType.Online);
			AddOption("UseEncodingFileDialog", false);
			AddOption("ShowStatusBar", true);
			AddOption("MruItemsCount", 10);
			AddOption("ShowEventTime", false);
		}
	}
}
