using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Devart.Shell
{
	/// <summary>
	/// Keeps the open documents; a document window adds its document when it opens and removes it
	/// when it closes.
	/// </summary>
	internal sealed class DocumentService : IDocumentService
	{
		readonly List<IDocument> documents = new List<IDocument>();

		internal void Add(IDocument document)
		{
			documents.Add(document);
		}

		internal void Remove(IDocument document)
		{
			documents.Remove(document);
		}

		public bool SaveDocuments(IDocument[] documents, SaveOptions options)
		{
			if (options == SaveOptions.None)
				return true;
			return documents.Where(d => d.Modified).All(d => d.Save());
		}

		public bool CloseDocuments(IDocument[] documents, SaveOptions options)
		{
			if (!SaveDocuments(documents, options))
				return false;
			foreach (IDocument document in documents)
			{
				document.Close();
				Remove(document);
			}
			return true;
		}

		public IEnumerator<IDocument> GetEnumerator()
		{
			return documents.ToList().GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
