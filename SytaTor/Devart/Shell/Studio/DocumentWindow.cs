using System.Linq;
using System.Windows.Forms;

namespace Devart.Shell.Studio
{
	/// <summary>
	/// A document's window: a tab of the main window showing one of the document's views at a
	/// time, with a strip below to switch between the views the document has opened and to close
	/// the document.
	/// </summary>
	internal sealed class DocumentWindow : IDocumentWindow
	{
		readonly Document document;
		readonly TabControl host;
		readonly TabPage page;
		readonly Panel viewPanel = new Panel { Dock = DockStyle.Fill };
		readonly ToolStrip viewStrip = new ToolStrip { Dock = DockStyle.Bottom, GripStyle = ToolStripGripStyle.Hidden };
		IDocumentView activeView;

		public DocumentWindow(Document document, TabControl host)
		{
			this.document = document;
			this.host = host;
			page = new TabPage { Tag = this };
			page.Controls.Add(viewPanel);
			page.Controls.Add(viewStrip);
			ToolStripButton close = new ToolStripButton(SR.CloseButtonText) { Name = "close", Alignment = ToolStripItemAlignment.Right };
			close.Click += delegate { Close(); };
			viewStrip.Items.Add(close);
			OnDocumentStateChanged();
		}

		public IDocument Document
		{
			get { return document; }
		}

		public string Caption
		{
			get { return document.Name + (document.Modified ? " *" : string.Empty); }
		}

		public bool Visible
		{
			get { return host.TabPages.Contains(page); }
		}

		public object SelectedObject { get; set; }

		public IDocumentView ActiveView
		{
			get { return activeView; }
			set
			{
				if (value == null || value == activeView)
					return;
				bool cancel = false;
				document.OnActiveViewChanging(value, ref cancel);
				if (cancel)
					return;
				document.OpenView(value);
				if (value.Control == null)
					return;
				activeView = value;
				value.Control.Dock = DockStyle.Fill;
				viewPanel.Controls.Clear();
				viewPanel.Controls.Add(value.Control);
				UpdateViewButtons();
				// The view shown takes the keyboard from the one it replaces (the editor after the
				// Data view).
				if (host.SelectedTab == page)
					value.Control.Focus();
				document.OnActiveViewChanged(value);
			}
		}

		/// <summary>
		/// One button for each view the document has opened; the shown one is checked.
		/// </summary>
		void UpdateViewButtons()
		{
			foreach (ToolStripItem item in viewStrip.Items.OfType<ToolStripButton>().Where(b => b.Tag is IDocumentView).ToList())
				viewStrip.Items.Remove(item);
			foreach (IDocumentView view in document.Views.Where(v => v.Visible && v.Control != null))
			{
				IDocumentView shown = view;
				ToolStripButton button = new ToolStripButton(view.Caption) { Name = view.Name, Tag = view, Checked = view == activeView };
				button.Click += delegate { ActiveView = shown; };
				viewStrip.Items.Add(button);
			}
		}

		public void Activate()
		{
			if (!Visible)
				host.TabPages.Add(page);
			host.SelectedTab = page;
			if (activeView == null)
				ActiveView = document.Views.FirstOrDefault(v => v.Visible && v.Control != null) ?? document.Views.FirstOrDefault();
			document.OnActivate();
			if (activeView != null)
				activeView.Control.Focus();
		}

		public void OnDocumentStateChanged()
		{
			page.Text = Caption;
			if (activeView != null)
				UpdateViewButtons();
		}

		/// <summary>
		/// Closes the document: a modified one asks to be saved first (Cancel keeps it open).
		/// </summary>
		public bool Close()
		{
			SaveOptions options = SaveOptions.None;
			if (document.Modified)
			{
				DialogResult answer = MessageBox.Show(host.FindForm(), string.Format(SR.SaveChangesQuestion, document.Name),
					ServiceManager.Messages.DefaultCaption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
				if (answer == DialogResult.Cancel)
					return false;
				if (answer == DialogResult.Yes)
					options = SaveOptions.Default;
			}
			try
			{
				document.OnClosing(ref options);
			}
			catch (OperationAbortedException)
			{
				return false;
			}
			return ServiceManager.Documents.CloseDocuments(new IDocument[] { document }, options);
		}

		/// <summary>
		/// The document is closed: its tab goes.
		/// </summary>
		internal void Remove()
		{
			if (Visible)
				host.TabPages.Remove(page);
			document.Window = null;
			// The tab shown in its place is activated, so its view is shown.
			if (host.SelectedTab != null && host.SelectedTab.Tag is IWindow)
				((IWindow)host.SelectedTab.Tag).Activate();
		}
	}
}
