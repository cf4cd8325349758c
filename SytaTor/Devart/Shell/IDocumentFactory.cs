namespace Devart.Shell
{
	/// <summary>
	/// Makes the documents of a module (the SQL document of a provider).
	/// </summary>
	public interface IDocumentFactory
	{
		/// <summary>
		/// The document of the moniker, in the view asked for (the view it opens in when none);
		/// null when the factory has none for it.
		/// </summary>
		IDocument CreateDocument(string moniker, ref string view, bool createNew, IHierarchy hierarchy, INode item);
	}
}
