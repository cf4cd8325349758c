/*
 * Holds the open documents in a list, and the recent files in a list cached in memory and mirrored
 * to the registry. Add, successful saves and file-change notifications all call AddRecentFile.
 * That method keeps only full paths of existing files, moves the file to the front, trims the list
 * to the MruItemsCount option, rewrites the registry key and raises ListChanged. CreateDocument
 * reuses an open document with the same moniker unless createNew is set. Otherwise it asks
 * document factories found by reflection over the loaded modules' assemblies, taking the first
 * document one returns.
 */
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
			// None skips saving and counts as success, so closing goes ahead without saving.
			if (options == SaveOptions.None)
				return true;
			// Unmodified documents are skipped. The first failed save stops the loop and returns
			// false, leaving later documents unsaved.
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
			// Nothing is closed if any save fails.
			if (!SaveDocuments(documents, options))
				return false;
			foreach (IDocument document in documents)
			{
				// The window is read before Close. The document leaves the list before its window
				// is removed.
				Studio.DocumentWindow window = document.Window as Studio.DocumentWindow;
				document.Close();
				Remove(document);
				if (window != null)
					window.Remove();
			}
			return true;
		}

		public IDocument FindDocument(string moniker)
		{
			// Monikers compare without case where the directory separator is a backslash, as on
			// Windows, and with case elsewhere.
			return documents.FirstOrDefault(d => string.Equals(d.Moniker, moniker, Path.DirectorySeparatorChar == '\\' ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal));
		}

		List<Type> factoryTypes;

		/// <summary>
		/// The document factories of the loaded modules, served by a module under their type's
		/// GUID: the one with the id, else all of them.
		/// </summary>
		IEnumerable<IDocumentFactory> FindFactories(Guid id)
		{
			// The factory types are gathered on the first call only, from the assemblies of the
			// modules loaded then. A type needs a non-empty GUID to qualify.
			if (factoryTypes == null)
				factoryTypes = ServiceManager.Modules.LoadedModules.Select(m => m.GetType().Assembly).Distinct()
					.SelectMany(Common.Utils.MiscUtils.GetLoadableTypes)
					.Where(t => typeof(IDocumentFactory).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface && t.GUID != Guid.Empty).ToList();
			// If no type has the requested GUID, every factory is tried in turn.
			List<Type> chosen = factoryTypes.Where(t => t.GUID == id).ToList();
			foreach (Type type in chosen.Count > 0 ? chosen : factoryTypes)
			{
				IDocumentFactory factory = ServiceManager.GetService(type) as IDocumentFactory;
				if (factory != null)
					yield return factory;
			}
		}

		public IDocument CreateDocument(string moniker, string view, Guid editorFactoryId, bool createNew, IHierarchy hierarchy, INode item)
		{
			IDocument document = createNew ? null : FindDocument(moniker);
			if (document != null)
				return document;
			foreach (IDocumentFactory factory in FindFactories(editorFactoryId))
			{
				// Each factory gets a fresh copy of view, so a change one makes through ref does
				// not reach the next.
				string factoryView = view;
				document = factory.CreateDocument(moniker, ref factoryView, createNew, hierarchy, item);
				if (document != null)
					return document;
			}
			return null;
		}

		public IDocument ActiveDocument
		{
			get
			{
				IDocumentWindow window = ServiceManager.Windows.ActiveWindow as IDocumentWindow;
				return window == null ? null : window.Document;
			}
		}

		public void NotifyDocumentChanged(IDocument document, bool fileChanged)
		{
			if (document.Window != null)
				document.Window.OnDocumentStateChanged();
			if (fileChanged && documents.Contains(document))
				AddRecentFile(document.Moniker);
		}

		public bool IsFileDocument(string moniker)
		{
			// For example, "C:\a\b.sql" qualifies, while "C:\a\" does not because its file name is
			// empty.
			return !string.IsNullOrEmpty(moniker) && moniker.IndexOf("://", StringComparison.Ordinal) < 0 &&
				moniker.IndexOfAny(Path.GetInvalidPathChars()) < 0 && Path.GetFileName(moniker).Length > 0;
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
				// A copy, so callers cannot alter the cache.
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
			// Comparison here is exact, unlike in FindDocument.
			List<string> files = RecentFiles.Where(f => f != moniker).ToList();
			files.Insert(0, moniker);
			int count = (int)ServiceManager.Options.GetValue("Shell", "MruItemsCount");
			recentFiles = files.Take(count).ToList();
			// Deleting the key first keeps numbered values beyond the new count from surviving.
			Registry.CurrentUser.DeleteSubKey(RecentFilesKey, false);
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RecentFilesKey))
				for (int i = 0; i < recentFiles.Count; i++)
					key.SetValue("File" + (i + 1), recentFiles[i]);
			if (ListChanged != null)
				ListChanged(this, EventArgs.Empty);
		}

		public IEnumerator<IDocument> GetEnumerator()
		{
			// Enumerates a snapshot, so documents can be closed during the loop.
			return documents.ToList().GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
