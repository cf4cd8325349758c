/*
 * Hides the TextEditor group's MenuEditOutlining command by registering only an update handler,
 * which makes it invisible; SytaTorShell installs an instance as a commands filter.
 */
namespace Devart.SytaTor.Studio
{
	using Devart.Shell;
	using Devart.Shell.Common;
	using Devart.Shell.Utils;

	internal sealed class ShellCommandsFilter : CommandTargetHelper
	{
		public ShellCommandsFilter()
		{
			RegisterCommandHandlers("MenuEditOutlining", "TextEditor",
									null, MenuEditOutlining_Update);
		}

		private void MenuEditOutlining_Update(ICommand command, ref CommandStatus status, object instance)
		{
			command.Visible = false;
		}
	}
}
