/*
 * Holds one command's state for the command service. Name, group, category, image index and
 * behaviour are fixed at construction. Text, tooltip and the Enabled, Visible and Checked flags
 * stay writable so that command targets and menus can update them.
 */
namespace Devart.Shell
{
	/// <summary>
	/// A command added to the command service.
	/// </summary>
	internal sealed class Command : ICommand
	{
		public Command(string name, string group, string category, string text, string toolTip, int imageIndex, CommandBehaviour behaviour)
		{
			Name = name;
			Group = group;
			Category = category;
			Text = text;
			ToolTip = toolTip;
			ImageIndex = imageIndex;
			Behaviour = behaviour;
			Visible = true;
			// A command starts disabled only when its behaviour includes DisabledCommand. For
			// example, None gives Enabled true.
			Enabled = (behaviour & CommandBehaviour.DisabledCommand) == 0;
		}

		public string Name { get; private set; }

		public string Group { get; private set; }

		public string Category { get; private set; }

		public string Text { get; set; }

		public string ToolTip { get; set; }

		public int ImageIndex { get; private set; }

		public CommandBehaviour Behaviour { get; private set; }

		public bool Enabled { get; set; }

		public bool Visible { get; set; }

		public bool Checked { get; set; }
	}
}
