using System;
using System.Drawing;
using System.Windows.Forms;

namespace Devart.Shell.Studio
{
	/// <summary>
	/// The main window: the menu, the toolbars, the tabs of documents and tool windows, the status
	/// bar.
	/// </summary>
	internal sealed class MainForm : Form
	{
		public MainForm()
		{
			Size = new Size(1024, 720);
			StartPosition = FormStartPosition.CenterScreen;
			DocumentTabs = new TabControl { Name = "documentTabs", Dock = DockStyle.Fill };
			ToolBars = new ToolStripPanel { Name = "toolBars", Dock = DockStyle.Top };
			MainMenu = new MenuStrip { Name = "mainMenu", Dock = DockStyle.Top };
			StatusBar = new StatusStrip { Name = "statusBar" };
			StatusText = new ToolStripStatusLabel { Spring = true, TextAlign = ContentAlignment.MiddleLeft };
			StatusBar.Items.Add(StatusText);
			Controls.Add(DocumentTabs);
			Controls.Add(ToolBars);
			Controls.Add(MainMenu);
			Controls.Add(StatusBar);
			MainMenuStrip = MainMenu;
		}

		/// <summary>
		/// A modal dialog disables the main window while it is shown. Under Mono nothing gives the
		/// keyboard back when the dialog closes, not even a click into a control: the control that
		/// had it gets it back when the window is enabled again, or, when that one is hidden (a
		/// document opened from the dialog took its tab's place), the window of the shown tab.
		/// </summary>
		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			if (!Enabled)
				return;
			if (ActiveControl != null && ActiveControl.CanFocus)
				ActiveControl.Focus();
			else if (DocumentTabs.SelectedTab != null && DocumentTabs.SelectedTab.Tag is IWindow)
				((IWindow)DocumentTabs.SelectedTab.Tag).Activate();
		}

		public MenuStrip MainMenu { get; private set; }

		public ToolStripPanel ToolBars { get; private set; }

		public TabControl DocumentTabs { get; private set; }

		public StatusStrip StatusBar { get; private set; }

		public ToolStripStatusLabel StatusText { get; private set; }
	}
}
