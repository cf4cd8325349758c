/*
 * Opens documents for one database provider by moniker. Only file-based monikers with a .dcomp
 * extension, matched case-insensitively, become data comparison documents, and any other moniker
 * gives null. GetDocumentType and IsDocumentViewSupported answer the same question for callers
 * before a document is created. CreateDocument delegates to InternalCreateDocument, which loads
 * the file unless a new document is asked for.
 */
using Devart.SytaTor;
using Devart.SytaTor.DataEditor;
using Devart.SytaTor.Compare;
using Devart.Shell;
using System;

namespace Devart.SytaTor
{
	/// <summary>
	/// Document Factory.
	/// </summary>
	public class DocumentFactory : IDocumentFactory
	{
		protected Guid provider;

		public DocumentFactory(Guid provider)
		{
			this.provider = provider;
		}

		protected IDatabaseProviderObjectFactory Factory
		{
			get
			{
				// Looked up on each access through the provider service, using the id given to the
				// constructor; the explicit cast throws if the returned object is not a factory.
				return (IDatabaseProviderObjectFactory)ServiceManager.GetService<IDatabaseProviderService>()[provider].CreateObject("Factory");
			}
		}

		#region IDocumentFactory Members

		public IDocument CreateDocument(string moniker, ref string view, bool createNew, IHierarchy hierarchy, INode item)
		{
			IDocument obj = null;
			if (obj == null)
			{
				// Passes no encoding. The view is passed by ref, but InternalCreateDocument leaves
				// it unchanged.
				obj = InternalCreateDocument(moniker, ref view, createNew, null, hierarchy, item);
			}

			return obj;
		}

		#endregion

		/// <summary>
		/// The type of document the moniker opens as: the comparison document for a .dcomp file.
		/// </summary>
		public virtual Type GetDocumentType(string moniker)
		{
			return DocumentUtils.IsDocumentFileBased(moniker) && System.IO.Path.GetExtension(moniker).ToLowerInvariant() == ".dcomp"
				? typeof(ComparisonDocument<DataComparisonObject, DataComparisonOptionGroup, DataSynchronizationOptionGroup>) : null;
		}

		/// <summary>
		/// A comparison document has its one view (also asked for by no name).
		/// </summary>
		public virtual bool IsDocumentViewSupported(string moniker, string view)
		{
			return GetDocumentType(moniker) != null && (string.IsNullOrEmpty(view) || view == ComparisonDocument<DataComparisonObject, DataComparisonOptionGroup, DataSynchronizationOptionGroup>.ComparisonView);
		}

		protected virtual IDocument InternalCreateDocument(string moniker, ref string view, bool createNew, System.Text.Encoding encoding, IHierarchy hierarchy, INode item)
		{
			string extension = "";
			if (DocumentUtils.IsDocumentFileBased(moniker))
				// File ext.
				extension = System.IO.Path.GetExtension(moniker).TrimStart('.').ToLowerInvariant();
			IDocument doc = null;
			try
			{
				switch (extension)
				{
					case "dcomp":
						doc = new ComparisonDocument<DataComparisonObject, DataComparisonOptionGroup, DataSynchronizationOptionGroup>(moniker, false, provider);
						if(!createNew)
							doc.Load(moniker);
						break;
					default:
						break;
				}
				return doc;
			}
			catch
			{
				// When construction or Load fails, a document that was constructed is disposed if
				// it is IDisposable, and the exception then goes on to the caller.
				if (doc is IDisposable)
					((IDisposable)doc).Dispose();
				throw;
			}
		}
	}
}
