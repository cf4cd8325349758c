using System.Linq;
using System.Windows.Forms;

namespace Devart.Shell.Studio
{
	/// <summary>
	/// The window of an open document: a tab of the main window showing the document's active
	/// view; its caption is the document's name, with "*" while it has unsaved changes.
	/// </summary>
	internal sealed class DocumentWindow : IDocumentWindow
	{
		readonly TabControl host;
		readonly TabPage page;
		readonly Document document;
		IDocumentView activeView;

		public DocumentWindow(Document document, TabControl host)
		{
			this.document = document;
			this.host = host;
			page = new TabPage { Tag = this };
			document.Window = this;
			OnDocumentStateChanged();
			host.TabPages.Add(page);
		}

		public IDocument Document
		{
			get { return document; }
		}

		public string Caption
		{
			get { return document.Name + (document.Modified ? "*" : string.Empty); }
		}

		public bool Visible
		{
			get { return host.TabPages.Contains(page); }
		}

		public object SelectedObject { get; set; }

		/// <summary>
		/// The view shown; setting one the document has puts its control on the tab.
		/// </summary>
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
				if (activeView != null)
					activeView.Visible = false;
				activeView = value;
				document.OpenView(value);
				page.Controls.Clear();
				value.Control.Dock = DockStyle.Fill;
				page.Controls.Add(value.Control);
				document.OnActiveViewChanged(value);
			}
		}

		/// <summary>
		/// Shows the view of that name, else the document's first view.
		/// </summary>
		internal void ShowView(string view)
		{
			ActiveView = document.Views.FirstOrDefault(v => v.Name == view) ?? document.Views.FirstOrDefault();
		}

		public void Activate()
		{
			host.SelectedTab = page;
			document.OnActivate();
		}

		public void OnDocumentStateChanged()
		{
			page.Text = Caption;
		}
	}
}
