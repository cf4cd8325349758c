using System;

namespace Devart.Shell
{
	/// <summary>
	/// Opens documents in their editors.
	/// </summary>
	[System.Runtime.InteropServices.Guid("D2E18310-2155-4009-8A83-CF22E65EBA17")]
	public interface IUIShell
	{
		/// <summary>
		/// The window of the document with the moniker, opened in the view named (null for the
		/// default) unless it is open already; null when it can't be opened.
		/// </summary>
		IDocumentWindow OpenEditor(string moniker, string view, Guid editorFactoryId, IHierarchy hierarchy, INode item, object data = null, bool activate = true);

		/// <summary>
		/// Shows a document made by its caller (a new, unsaved one) in a window of its own, in the
		/// view named, and activates it.
		/// </summary>
		IDocumentWindow OpenDocument(IDocument document, string view);
	}
}
