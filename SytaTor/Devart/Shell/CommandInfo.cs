namespace Devart.Shell
{
	/// <summary>
	/// A command placed on a context menu: its name, group, position and kind of control.
	/// </summary>
	public class CommandInfo
	{
		public CommandInfo(string commandName, string commandGroup, int position, CommandBarControlType controlType)
		{
			CommandName = commandName;
			CommandGroup = commandGroup;
			Position = position;
			ControlType = controlType;
		}

		public string CommandName { get; private set; }

		public string CommandGroup { get; private set; }

		public int Position { get; private set; }

		public CommandBarControlType ControlType { get; private set; }
	}
}
