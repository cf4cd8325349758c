/*
 * Finds the document for a moniker or opens it, then returns its window and by default activates
 * it, so callers get one window however the document came to be open. OpenDocument always
 * activates the window the studio shell returns.
 */
using System;
using Devart.Shell.Studio;

namespace Devart.Shell
{
	/// <summary>
	/// Opens a document that is not open yet as the shell opens files, and brings its window
	/// forward.
	/// </summary>
	internal sealed class UIShell : IUIShell
	{
		readonly StudioShell shell;

		public UIShell(StudioShell shell)
		{
			this.shell = shell;
		}

		public IDocumentWindow OpenEditor(string moniker, string view, Guid editorFactoryId, IHierarchy hierarchy, INode item, object data = null, bool activate = true)
		{
			// An already open document is reused, so a moniker never gets a second document.
			IDocument document = ServiceManager.Documents.FindDocument(moniker);
			// A non-empty editor factory creates the document and its window directly; only
			// without one does the studio shell open the file, and the document is then looked up
			// again.
			if (document == null && editorFactoryId != Guid.Empty)
				ServiceManager.Windows.CreateDocumentWindow(document = ServiceManager.Documents.CreateDocument(moniker, view, editorFactoryId, false, hierarchy, item));
			else if (document == null && shell.OpenFile(moniker, view))
				document = ServiceManager.Documents.FindDocument(moniker);
			// Null comes back when nothing opened or the document has no window.
			if (document == null || document.Window == null)
				return null;
			if (activate)
				document.Window.Activate();
			return document.Window;
		}

		public IDocumentWindow OpenDocument(IDocument document, string view)
		{
			IDocumentWindow window = shell.OpenDocument(document, view);
			window.Activate();
			return window;
		}
	}
}
