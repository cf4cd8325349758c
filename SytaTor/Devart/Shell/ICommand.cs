namespace Devart.Shell
{
	/// <summary>
	/// A command of the shell, named within its group. Update handlers set its state; the menus and
	/// toolbars show it.
	/// </summary>
	public interface ICommand
	{
		string Name { get; }

		string Group { get; }

		string Text { get; set; }

		string ToolTip { get; set; }

		int ImageIndex { get; }

		CommandBehaviour Behaviour { get; }

		bool Enabled { get; set; }

		bool Visible { get; set; }

		bool Checked { get; set; }
	}
}
