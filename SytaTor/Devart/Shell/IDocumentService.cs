using System.Collections.Generic;

namespace Devart.Shell
{
	/// <summary>
	/// The open documents.
	/// </summary>
	[System.Runtime.InteropServices.Guid("8F4B7F1E-6C2A-5B33-9D1E-3A5C7B9E0D21")]
	public interface IDocumentService : IEnumerable<IDocument>
	{
		/// <summary>
		/// Saves the modified documents; false when one is not saved.
		/// </summary>
		bool SaveDocuments(IDocument[] documents, SaveOptions options);

		/// <summary>
		/// Saves the document if modified; false when it is not saved.
		/// </summary>
		bool SaveDocument(IDocument document, SaveOptions options, string fileName);

		/// <summary>
		/// Closes the documents, saving the modified ones first unless told not to; false when a
		/// save fails or is canceled, and then the documents stay open.
		/// </summary>
		bool CloseDocuments(IDocument[] documents, SaveOptions options);

		/// <summary>
		/// The open document with the moniker (a file's path, compared as the file system does);
		/// null when none is open.
		/// </summary>
		IDocument FindDocument(string moniker);

		/// <summary>
		/// The document of the moniker: the open one unless createNew, else made by the document
		/// factory with the id (by any factory that has one for the moniker when the id is not a
		/// factory's); null when none has. The document gets a window through
		/// IWindowService.CreateDocumentWindow.
		/// </summary>
		IDocument CreateDocument(string moniker, string view, System.Guid editorFactoryId, bool createNew, IHierarchy hierarchy, INode item);

		/// <summary>
		/// The document of the active window; null when a tool window or nothing is active.
		/// </summary>
		IDocument ActiveDocument { get; }

		/// <summary>
		/// The document's name, file or state changed: its window follows; fileChanged puts its
		/// file first in the recent files.
		/// </summary>
		void NotifyDocumentChanged(IDocument document, bool fileChanged);

		/// <summary>
		/// The moniker names a file (one saved or to be saved), not an object of a connection.
		/// </summary>
		bool IsFileDocument(string moniker);
	}
}
