/*
 * Provides the SQL variant of the database synchronization wizard. The wizard checks a trial ID
 * when it is built and points the base class at its own general page type, and that page reads and
 * browses the backup folder through the connection of its owning wizard.
 */
using System;
using Devart.Shell;
using Devart.SytaTor.Sync;
using Devart.SytaTor.Utils;
using Devart.Shell.Wizard;
using Devart.Shell.Utils;

namespace Devart.SytaTor.Wizards
{
    public class SqlDatabaseSynchronizationWizard<TComparisonObject, TOptions> : DatabaseSynchronizationWizard<TComparisonObject, TOptions>
        where TComparisonObject : IComparisonObject
        where TOptions : DatabaseSynchronizationOptionGroup, new()
    {
        public SqlDatabaseSynchronizationWizard()
        {
            // Runs after the base constructor, once for each wizard instance, using the shared
            // TrialProductId.
            CheckTrial(AppConstants.TrialProductId);
        }

        protected override Type GeneralPageType
        {
            // Returns the page type closed over the same type arguments as the wizard, so the page
            // works with the same comparison object and options types.
            get { return typeof(SqlDatabaseSynchronizationGeneralPage<TComparisonObject, TOptions>); }
        }
    }

    
    public class SqlDatabaseSynchronizationGeneralPage<TComparisonObject, TOptions>:DatabaseSynchronizationGeneralPage<TComparisonObject,TOptions>
        where TComparisonObject : IComparisonObject
        where TOptions : DatabaseSynchronizationOptionGroup, new()
    {
        public SqlDatabaseSynchronizationGeneralPage(IWizard wizard)
            : base(wizard)
        {
        }

        /// <summary>
        /// The default backup folder is taken from the wizard's connection, so the wizard must be a
        /// SytaTorWizard or the cast throws.
        /// </summary>
        protected override void InitBackupFolder()
        {
            BackupPathName = SqlFolderBrowserForm.GetBackupDirectory(((SytaTorWizard) DatabaseSynchronizationWizard).ConnectionSupport);
        }

        protected override void OnBrowseClick()
        {
            SqlFolderBrowserForm folderBrowser = new SqlFolderBrowserForm(((SytaTorWizard) DatabaseSynchronizationWizard).ConnectionSupport, BackupPathName);
            
            // Only an OK result replaces BackupPathName. Cancelling keeps the earlier path, which
            // was also given to the browser as its starting folder.
            if(folderBrowser.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                BackupPathName = folderBrowser.SelectedPath;
        }
        
    }
}
