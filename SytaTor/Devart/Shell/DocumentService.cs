using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Win32;

namespace Devart.Shell
{
	/// <summary>
	/// Keeps the open documents; a document window adds its document when it opens and removes it
	/// when it closes. The files opened and saved, the latest first and at most the Shell
	/// option MruItemsCount of them, are kept under HKCU &lt;root&gt;Recent Files.
	/// </summary>
	internal sealed class DocumentService : IDocumentService, IRecentFileProvider
	{
		readonly List<IDocument> documents = new List<IDocument>();
		List<string> recentFiles;

		internal void Add(IDocument document)
		{
			documents.Add(document);
			AddRecentFile(document.Moniker);
		}

		internal void Remove(IDocument document)
		{
			documents.Remove(document);
		}

		public bool SaveDocuments(IDocument[] documents, SaveOptions options)
		{
			if (options == SaveOptions.None)
				return true;
			foreach (IDocument document in documents.Where(d => d.Modified))
			{
				if (!document.Save())
					return false;
				AddRecentFile(document.Moniker);
			}
			return true;
		}

		public bool SaveDocument(IDocument document, SaveOptions options, string fileName)
		{
			return SaveDocuments(new[] { document }, options);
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

		public IDocument FindDocument(string moniker)
		{
			return documents.FirstOrDefault(d => string.Equals(d.Moniker, moniker, Path.DirectorySeparatorChar == '\\' ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal));
		}

		static string RecentFilesKey
		{
			get { return ServiceManager.Shell.GetRegistryRoot(RegistryHive.CurrentUser) + "Recent Files"; }
		}

		public IEnumerable<string> RecentFiles
		{
			get
			{
				if (recentFiles == null)
				{
					recentFiles = new List<string>();
					using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RecentFilesKey))
						if (key != null)
							for (int i = 1; key.GetValue("File" + i) is string; i++)
								recentFiles.Add((string)key.GetValue("File" + i));
				}
				return recentFiles.ToArray();
			}
		}

		public event EventHandler ListChanged;

		/// <summary>
		/// Puts a file (a moniker that is the full path of an existing file) first in the recent
		/// files and saves the list.
		/// </summary>
		internal void AddRecentFile(string moniker)
		{
			if (string.IsNullOrEmpty(moniker) || !Path.IsPathRooted(moniker) || !File.Exists(moniker))
				return;
			List<string> files = RecentFiles.Where(f => f != moniker).ToList();
			files.Insert(0, moniker);
			int count = (int)ServiceManager.Options.GetValue("Shell", "MruItemsCount");
			recentFiles = files.Take(count).ToList();
			Registry.CurrentUser.DeleteSubKey(RecentFilesKey, false);
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RecentFilesKey))
				for (int i = 0; i < recentFiles.Count; i++)
					key.SetValue("File" + (i + 1), recentFiles[i]);
			if (ListChanged != null)
				ListChanged(this, EventArgs.Empty);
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
