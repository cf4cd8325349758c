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
		/// Saves the document; false when the user cancels or the save fails.
		/// </summary>
		bool Save();

		void Close();
	}
}
