using System;
using System.Collections;
using System.IO;

namespace Devart.Shell
{
	/// <summary>
	/// The base of the program's documents: its views (one shown at a time in its window), its
	/// file (Load, Save to a file of one of its formats), its modified state.
	/// </summary>
	public abstract class Document : IDocument, IDisposable
	{
		/// <summary>
		/// No document has been activated yet in this run (the first activation checks the trial).
		/// </summary>
		protected static bool firstActivate = true;

		protected readonly DocumentViewCollection views = new DocumentViewCollection();
		protected string initialView;
		protected string fileName;
		protected string name;
		protected bool isNew = true;
		bool modified;

		protected Document(IHierarchy hierarchy, INode item, string initialView)
		{
			Hierarchy = hierarchy;
			Item = item;
			this.initialView = initialView;
		}

		public IHierarchy Hierarchy { get; private set; }

		public INode Item { get; private set; }

		public DocumentViewCollection Views
		{
			get { return views; }
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public string FileName
		{
			get { return fileName; }
			set { fileName = value; }
		}

		public virtual string Moniker
		{
			get { return fileName; }
		}

		public IDocumentWindow Window { get; set; }

		public bool IsNew
		{
			get { return isNew; }
			set { isNew = value; }
		}

		public bool ReadOnly { get; set; }

		/// <summary>
		/// A document that runs and is not saved to a file of its own.
		/// </summary>
		public virtual bool Virtual { get; set; }

		public virtual int ImageId
		{
			get { return -1; }
		}

		public virtual object UndoManager
		{
			get { return null; }
		}

		/// <summary>
		/// The UI context the document sets while it is active (the bars tied to it show); none by
		/// default.
		/// </summary>
		public virtual Guid UIContext
		{
			get { return Guid.Empty; }
		}

		public virtual bool CanUndo
		{
			get { return false; }
		}

		public virtual bool CanRedo
		{
			get { return false; }
		}

		public virtual bool Modified
		{
			get { return modified; }
		}

		public virtual void SetModified(bool modified)
		{
			this.modified = modified;
			if (Window != null)
				Window.OnDocumentStateChanged();
		}

		public virtual void Load(string moniker)
		{
			fileName = moniker;
			name = Path.GetFileName(moniker);
		}

		/// <summary>
		/// The file formats (dialog filters) the document saves in, and the one in use.
		/// </summary>
		public virtual void GetFormatList(IList formatList, ref int currentFormatIndex)
		{
			formatList.Clear();
			currentFormatIndex = 0;
		}

		public abstract void Save(string targetFilePath, int formatIndex, bool saveCopy);

		/// <summary>
		/// Saves to the document's file; a new document asks for one first.
		/// </summary>
		public bool Save()
		{
			string target = fileName;
			if (isNew || string.IsNullOrEmpty(target) || !Path.IsPathRooted(target))
			{
				ArrayList formats = new ArrayList();
				int format = 0;
				GetFormatList(formats, ref format);
				using (System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog { FileName = name, Filter = formats.Count > 0 ? (string)formats[format] : null })
				{
					if (dialog.ShowDialog(ServiceManager.MainWindow) != System.Windows.Forms.DialogResult.OK)
						return false;
					target = dialog.FileName;
				}
			}
			Save(target, 0, false);
			// Saved: the document matches its file (SqlDocument.Save's own SetModified is its query
			// history's).
			SetModified(false);
			return true;
		}

		public void Close()
		{
			OnClose();
			Dispose();
		}

		/// <summary>
		/// Text with NUL characters comes from a file that is not text: the user decides whether to
		/// open it.
		/// </summary>
		protected virtual bool CanOpenText(string text)
		{
			return text.IndexOf('\0') < 0 || ServiceManager.Messages.AskQuestion(null, SR.BinaryFileQuestion);
		}

		public virtual void OnActivate()
		{
		}

		public virtual void OnClosing(ref SaveOptions saveOptions)
		{
		}

		public virtual void OnClose()
		{
		}

		/// <summary>
		/// Shows the view's control (made by the document) in the window.
		/// </summary>
		public virtual void OpenView(IDocumentView view)
		{
			view.Visible = true;
		}

		public virtual void OnActiveViewChanging(IDocumentView view, ref bool cancel)
		{
		}

		public virtual void OnActiveViewChanged(IDocumentView view)
		{
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
				foreach (IDocumentView view in views)
					if (view.Control != null)
						view.Control.Dispose();
		}
	}
}
