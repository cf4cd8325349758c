/*
 * Mirrors the output service's "General" pane in a read-only text box. The constructor copies the
 * pane's existing text and then appends each new line written to that pane; disposal unsubscribes.
 * SetupUI registers the window and a View command that activates it.
 */
using System.Windows.Forms;
using Devart.Shell.Controls;
using Devart.Shell.Studio;
using Devart.Shell.Utils;

namespace Devart.Shell
{
	/// <summary>
	/// The Output tool window: the lines of the "General" pane (connections added, changed,
	/// removed, ...). View > Output shows it.
	/// </summary>
	public class OutputWindow : ToolWindowControl
	{
		const string Pane = "General";
		readonly TextBox text = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill };

		public OutputWindow()
		{
			Text = SR.OutputWindowCaption;
			Controls.Add(text);
			OutputService output = (OutputService)ServiceManager.Output;
			text.Text = output.GetText(Pane);
			output.Written += OnWritten;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				((OutputService)ServiceManager.Output).Written -= OnWritten;
			base.Dispose(disposing);
		}

		void OnWritten(string pane, string line)
		{
			if (pane != Pane)
				return;
			// AppendText adds at the end and scrolls there, while assigning Text rewrites the
			// whole box without following the new line.
			if (((OutputService)ServiceManager.Output).Scrolls(pane))
				text.AppendText(line + "\r\n");
			else
				text.Text += line + "\r\n";
		}

		/// <summary>
		/// Adds View > Output and the window it shows.
		/// </summary>
		public static void SetupUI()
		{
			((StudioShell)ServiceManager.Shell).RegisterObjectWithGuid(OutputService.WindowId, () => new OutputWindow());
			ServiceManager.Commands.AddCommand("ShowOutput", "Standard", "View", SR.OutputWindowCmdText, SR.OutputWindowCaption, -1);
			ServiceManager.CommandBars.AddBarControl(CommandBarControlType.Button, "ShowOutput", "Standard", "CRViewOtherWindowsMenu", 1010);
			// The handler is registered on a helper that is then added as a commands filter, which
			// is how the command reaches it.
			CommandTargetHelper target = new CommandTargetHelper();
			target.RegisterCommandHandlers("ShowOutput", "Standard", delegate { ServiceManager.Windows.FindToolWindow(OutputService.WindowId).Activate(); }, null);
			((IFilterCommands)ServiceManager.Commands).AddCommandsFilter(target);
		}
	}
}
