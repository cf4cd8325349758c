/*
 * Opens a recent comparison document when its start-page entry is clicked. A document that is not
 * open, or is open but modified, is opened again through the editor. If the file no longer exists,
 * an error is shown and the entry is removed. A document that is already open and not pending gets
 * its window activated.
 */
using Devart.Shell;
using Devart.Shell.Common;
using dq = CompareDocuments;

namespace RecentFiles
{
    using System.Collections.Generic;
    using System.IO;

    using Devart.SytaTor;

    internal class OpenRecentFileCommand : CommandBase
    {
        private CompareStartPage.CompareStartPageViewModel main;
        /// <summary>
        /// Paths whose editor has been requested but whose window has not been created yet.
        /// </summary>
        private IList<string> openingFiles;

        public OpenRecentFileCommand(CompareStartPage.CompareStartPageViewModel main)
        {
            this.main = main;
            this.openingFiles = new List<string>();
        }

        public override void Execute(object value)
        {
            var item = (dq.RecentFileItem)value;

            // The placeholder row built by the view model sets no full name, so clicking it does
            // nothing here.
            if (string.IsNullOrEmpty(item.GetFullName()))
            {
                return;
            }

            var doc = ServiceManager.Documents.FindDocument(item.GetFullName());

            if (doc == null || doc.Modified)
            {
                if (!File.Exists(item.GetFullName()))
                {
                    ServiceManager.Messages.ShowError(null, SR.InvalidRecentFile, item.GetFullName());
                    main.FilesItems.Remove(item);

                    // Puts the placeholder back if this removal emptied the list.
                    if (main.FilesItems.Count == 0)
                    {
                        main.FilesItems.Add(new dq.RecentFileItem
                        {
                            Title = StudioSR.RecentFilesControl_NoRecentProjects,
                            Path = StudioSR.RecentFilesControl_NoRecentProjectsDescription,
                            TitleEnabled = false
                        });
                    }

                    return;
                }

                ServiceManager.Wait.Start();

                try
                {
                    // Subscribes only when the first path starts pending, so the handler is
                    // attached at most once at a time.
                    if (this.openingFiles.Count == 0)
                    {
                        ServiceManager.Windows.WindowCreated += this.OnWindowCreated;
                    }

                    this.openingFiles.Add(item.GetFullName());
                    ServiceManager.UIShell.OpenEditor(item.GetFullName(), null, System.Guid.Empty, null, null, null, true);
                }
                finally
                {
                    ServiceManager.Wait.Stop();
                }
            }
            else if (doc.Window != null && !this.openingFiles.Contains(doc.Moniker))
            {
                 doc.Window.Activate();
            }
        }

        /// <summary>
        /// Removes one pending entry for each created document window whose moniker matches, and
        /// unsubscribes once nothing is pending.
        /// </summary>
        private void OnWindowCreated(IWindow obj)
        {
            var window = obj as IDocumentWindow;
            if (window != null && this.openingFiles.Contains(window.Document.Moniker))
            {
                this.openingFiles.Remove(window.Document.Moniker);

                if (this.openingFiles.Count == 0)
                {
                    ServiceManager.Windows.WindowCreated -= this.OnWindowCreated;
                }
            }
        }
    }
}
