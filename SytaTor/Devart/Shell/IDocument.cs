namespace Devart.Shell
{
	/// <summary>
	/// An open document of the program.
	/// </summary>
	public interface IDocument
	{
		/// <summary>
		/// The document has changes that are not saved.
		/// </summary>
		bool Modified { get; }

		/// <summary>
		/// The document's name: its file's full path for a file document.
		/// </summary>
		string Moniker { get; }

		/// <summary>
		/// The window that shows the document; null while it has none.
		/// </summary>
		IDocumentWindow Window { get; }

		/// <summary>
		/// Saves the document; false when the user cancels or the save fails.
		/// </summary>
		bool Save();

		/// <summary>
		/// Reads the document from its file.
		/// </summary>
		void Load(string moniker);

		void Close();
	}
}
