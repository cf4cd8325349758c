namespace Devart.Shell.Studio
{
	/// <summary>
	/// Shows the text in the main window's status bar.
	/// </summary>
	internal sealed class StatusBarService : IStatusBarService
	{
		readonly StudioShell shell;

		public StatusBarService(StudioShell shell)
		{
			this.shell = shell;
		}

		public void SetText(string text)
		{
			if (shell.MainForm != null)
				shell.MainForm.StatusText.Text = text;
		}
	}
}
