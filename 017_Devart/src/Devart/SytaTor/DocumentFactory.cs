using Devart.SytaTor;
using Devart.SytaTor.DataEditor;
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
				return (IDatabaseProviderObjectFactory)ServiceManager.GetService<IDatabaseProviderService>()[provider].CreateObject("Factory");
			}
		}

		#region IDocumentFactory Members

		public IDocument CreateDocument(string moniker, ref string view, bool createNew, IHierarchy hierarchy, INode item)
		{
			IDocument obj = null;
			if (obj == null)
			{
				obj = InternalCreateDocument(moniker, ref view, createNew, hierarchy, item);
			}

			return obj;
		}

		#endregion

		/// <summary>
		/// Only "dcomp" files are handled; any other moniker, including a non-file one with an
		/// empty extension, returns null.
		/// </summary>
		protected virtual IDocument InternalCreateDocument(string moniker, ref string view, bool createNew, IHierarchy hierarchy, INode item)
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
						// A new document is not loaded from disk; an existing one is.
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
				// A document that fails to load is disposed before the exception is rethrown, so a
				// half-built instance is not leaked.
				if (doc is IDisposable)
					((IDisposable)doc).Dispose();
				throw;
			}
		}
	}
}
