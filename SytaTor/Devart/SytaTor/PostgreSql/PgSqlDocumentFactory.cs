/*
 * Maps files ending in .sql or .qry, in any letter case, to the PostgreSQL document type and
 * builds those documents, sending every other moniker to the base factory. Each override repeats
 * the same extension test, which uppercases the extension without its dot and applies only to
 * monikers the document service counts as files, so a change to the accepted extensions has to be
 * made in all three.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Text;
using Devart.Data.PostgreSql;
using Devart.SytaTor.DbObjects;
using Devart.Shell;

namespace Devart.SytaTor.PostgreSql
{
    [Guid("4C4E7C38-7317-42E3-9FB0-FC850F2011DC")]
    internal class PgSqlDocumentFactory : DocumentFactory
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PgSqlDocumentFactory() 
            : base(Constants.PgSqlProviderId) 
        {
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override Type GetDocumentType(string moniker)
		{
			// A moniker that is not a file keeps the empty extension, so it matches neither SQL
			// nor QRY and the method returns null.
			string ext = string.Empty;
			if (ServiceManager.Documents.IsFileDocument(moniker))
				ext = Path.GetExtension(moniker).TrimStart('.').ToUpperInvariant();

			if (ext == "SQL" || ext == "QRY")
				return typeof(PgSqlDocument);

			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool IsDocumentViewSupported(string moniker, string view)
		{
			string ext = string.Empty;
			if (ServiceManager.Documents.IsFileDocument(moniker))
				ext = Path.GetExtension(moniker).TrimStart('.').ToUpperInvariant();

			if (ext == "SQL" || ext == "QRY")
			{
				// List.Contains compares strings ordinally, so the view name must match exactly:
				// "Data" is accepted and "data" is not.
				var views = new List<string> { "Text", "Design", "Code", "Data" };
				return views.Contains(view);
			}

			return base.IsDocumentViewSupported(moniker, view);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
        protected override IDocument InternalCreateDocument(string moniker, ref string view, bool createNew,
							Encoding encoding, IHierarchy hierarchy, INode item)
        {
		    string ext = "";
			if (ServiceManager.Documents.IsFileDocument(moniker))
				ext = Path.GetExtension(moniker).TrimStart('.').ToUpperInvariant();
		    // doc stays null until the constructor succeeds, so the catch disposes only a built
		    // document, for example one whose Load failed, before rethrowing.
		    IDocument doc = null;
            try
            {
				if (ext == "SQL" || ext == "QRY")
				{
					if (string.IsNullOrEmpty(view))
					{
						// With no view requested, .sql files open in Text view and .qry files in
						// Design view; the chosen view is passed back through the ref parameter.
						view = ext == "SQL" ? "Text" : "Design";
					}

					doc = new PgSqlDocument(ServiceManager.GetContainer(Constants.PgSqlProviderId),
						moniker, view, encoding, hierarchy, item);

					if (!createNew)
						doc.Load(moniker);
				}
			    else
			    {
				    return base.InternalCreateDocument(moniker, ref view, createNew, encoding, hierarchy, item);
			    }
            }
            catch
            {
                IDisposable d = doc as IDisposable;
                if (d != null)
                    d.Dispose();
                throw;
            }
            return doc;
        }
    }
}
