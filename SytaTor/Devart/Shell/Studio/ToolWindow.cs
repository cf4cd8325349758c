using System;
using System.Windows.Forms;

namespace Devart.Shell.Studio
{
	/// <summary>
	/// A tool window: its control, created on first show, lives on a tab of the main window, with
	/// a Close button below that hides it (the View menu shows it again).
	/// </summary>
	internal sealed class ToolWindow : IStudioToolWindow
	{
		readonly Func<object> create;
		readonly TabControl host;
		Control control;
		TabPage page;

		public ToolWindow(Guid id, Func<object> create, TabControl host)
		{
			Id = id;
			this.create = create;
			this.host = host;
			Tabbed = true;
		}

		public Guid Id { get; private set; }

		public string Caption
		{
			get { return HostedControl.Text; }
		}

		public bool Tabbed { get; set; }

		public object SelectedObject { get; set; }

		public bool AutoHides
		{
			get { return false; }
		}

		public bool IsControlCreated
		{
			get { return control != null; }
		}

		public Control HostedControl
		{
			get { return control ?? (control = (Control)create()); }
		}

		public bool Visible
		{
			get { return page != null && host.TabPages.Contains(page); }
		}

		public WindowVisibility Visibility
		{
			get { return Visible ? WindowVisibility.VisibleWithoutAutoHide : WindowVisibility.Hidden; }
			set
			{
				if (value == WindowVisibility.Hidden)
					Hide();
				else
					ShowNoActivate();
			}
		}

		internal TabPage Page
		{
			get { return page; }
		}

		public void ShowNoActivate()
		{
			if (Visible)
				return;
			if (page == null)
			{
				page = new TabPage(Caption) { Tag = this };
				HostedControl.Dock = DockStyle.Fill;
				page.Controls.Add(HostedControl);
				ToolStrip strip = new ToolStrip { Dock = DockStyle.Bottom, GripStyle = ToolStripGripStyle.Hidden };
				ToolStripButton close = new ToolStripButton(SR.CloseButtonText) { Name = "close", Alignment = ToolStripItemAlignment.Right };
				close.Click += delegate { Hide(); };
				strip.Items.Add(close);
				page.Controls.Add(strip);
			}
			host.TabPages.Add(page);
		}

		public void Activate()
		{
			ShowNoActivate();
			host.SelectedTab = page;
			HostedControl.Focus();
		}

		public void Hide()
		{
			if (!Visible)
				return;
			// Mono's TabControl leaves the tab that takes the place of a removed selected one
			// unshown, so a neighbour is selected first.
			if (host.SelectedTab == page && host.TabCount > 1)
				host.SelectedIndex = host.SelectedIndex == 0 ? 1 : host.SelectedIndex - 1;
			host.TabPages.Remove(page);
		}
	}
}
