using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Devart.Shell;
using Devart.SytaTor;
using Devart.SytaTor.Studio;
using Xunit;

namespace SytaTor.Tests
{
    /// <summary>
    /// Starts the program's shell as the entry point does (needs a display: run under xvfb-run,
    /// and the HKLM Options key of the install step).
    /// </summary>
    [Collection("ServiceManager")]
    public class ShellTests
    {
        static IEnumerable<Control> Descendants(Control control) => control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));

        [Fact]
        public void ShellOpensMainWindowWithMenusAndBoundCommandsAndClosesCleanly()
        {
            string[] menus = null, standardItems = null;
            bool toolbarsApart = false;
            ICommand newSqlTool = null;
            CommandStatus[] connectionCommands = null, providerCommands = null;
            object explorer = null;
            CommandStatus newSqlToolStatus = CommandStatus.Unchanged, dataComparisonTool = CommandStatus.Unchanged;
            Control startPage = null;
            CommandStatus newSql = CommandStatus.Unchanged;
            IDocument sqlDocument = null;
            string startupAction = null, recentFile = null, versionControlSide = null;
            object savedStartupAction = null;
            Devart.SytaTor.StartPage.RecentCompareFilesControl[] recentComparisons = null;
            string sql = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".sql");
            string dcomp = System.IO.Path.ChangeExtension(sql, ".dcomp");
            RecordingMessages messages = new RecordingMessages();
            string missing = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"), "a.sql");

            int exitCode = RunningShell.Run(close =>
            {
                // Before the shell's first idle: the start page is shown whatever the saved option says.
                savedStartupAction = ServiceManager.Options.GetValue("Shell", "StartupAction");
                ServiceManager.Options.SetValue("Shell", "StartupAction", StartupAction.ShowStartupPage);
                Form main = Application.OpenForms[0];
                // Runs after the shell's first idle work, then closes the window.
                main.BeginInvoke((MethodInvoker)delegate
                {
                    // The Standard toolbar is shown beside the Connection toolbar, not laid over by it.
                    ToolStrip[] strips = Descendants(main).OfType<ToolStripPanel>().Single().Controls.Cast<ToolStrip>().ToArray();
                    standardItems = strips.Single(t => t.Name == "ToolbarStandard" && t.Visible).Items.OfType<ToolStripButton>().Select(i => i.Text).ToArray();
                    toolbarsApart = !strips[0].Bounds.IntersectsWith(strips[1].Bounds);
                    menus = main.MainMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray();
                    newSqlTool = ServiceManager.Commands.FindCommand("NewSqlTool", "Standard");
                    newSqlToolStatus = ServiceManager.Commands.UpdateCommand(newSqlTool, null);
                    // Its target command belongs to the compare module, which has no comparison wizard yet.
                    ICommand newComparison = ServiceManager.Commands.FindCommand("DataComparison", "DatabaseCompare");
                    dataComparisonTool = ServiceManager.Commands.UpdateCommand(newComparison, null) == CommandStatus.Valid && newComparison.Enabled ? CommandStatus.Valid : CommandStatus.Fail;
                    IToolWindow start = ServiceManager.Windows.FindToolWindow(ShellToolWindows.StartPage);
                    startPage = ((IStudioToolWindow)start).Visibility == WindowVisibility.Hidden ? null : start.HostedControl;
                    startupAction = start.HostedControl.Controls.Find("cbStart", true).Single().Text;
                    ServiceManager.Options.SetValue("Shell", "StartupAction", savedStartupAction);
                    // A file opened or saved comes first in the recent files; the comparisons have their own frame.
                    System.IO.File.WriteAllText(sql, "select 1;");
                    ((DocumentService)ServiceManager.Documents).AddRecentFile(sql);
                    recentFile = ((Devart.SytaTor.StartPage.FileInfo)Descendants(start.HostedControl).OfType<Devart.SytaTor.StartPage.RecentFilesControl>().Single().Items[0]).Path;
                    recentComparisons = Descendants(start.HostedControl).OfType<Devart.SytaTor.StartPage.RecentCompareFilesControl>().ToArray();
                    System.IO.File.Delete(sql);
                    // A recent comparison whose version-control side has no working folder is listed with its file's name.
                    System.IO.File.WriteAllText(dcomp, "<CompareDocument><Properties><DatabaseProvider>" + Devart.SytaTor.Constants.PgSqlProviderId.ToString("B") + "</DatabaseProvider></Properties>" +
                        "<Source Type=\"VersionControl\"><Connection><TfsConnection /></Connection><File>a.snap</File></Source><Target><Schema>public</Schema></Target></CompareDocument>");
                    ((DocumentService)ServiceManager.Documents).AddRecentFile(dcomp);
                    versionControlSide = ((Devart.SytaTor.StartPage.RecentCompareFilesControl.FileStruct)recentComparisons.Single().Items[0]).ConnectionFrom;
                    // One with a project side is drawn.
                    System.IO.File.WriteAllText(dcomp, "<CompareDocument><Properties><DatabaseProvider>" + Devart.SytaTor.Constants.PgSqlProviderId.ToString("B") + "</DatabaseProvider></Properties>" +
                        "<Source><Schema>public</Schema></Source><Target Type=\"Project\"><Schema>public</Schema></Target></CompareDocument>");
                    ((DocumentService)ServiceManager.Documents).AddRecentFile(dcomp);
                    Control recent = recentComparisons.Single();
                    recent.DrawToBitmap(new System.Drawing.Bitmap(recent.Width, recent.Height), recent.ClientRectangle);
                    System.IO.File.Delete(dcomp);
                    // The connection service's commands, bound by CommonServicesModule.
                    connectionCommands = new[] { "NewConnectionNew", "ConnectionManager", "ModifyConnection", "OpenConnection", "ConnectionList" }
                        .Select(name => ServiceManager.Commands.UpdateCommand(ServiceManager.Commands.FindCommand(name, "SytaTor"), null)).ToArray();
                    explorer = ServiceManager.GetService<IExplorerService>();
                    // The provider module's commands, bound by DatabaseProviderModule.
                    providerCommands = new[] { "ExecuteScript", "DataComparisonNew", "NewConnectionNew", "NewSql" }
                        .Select(name => ServiceManager.Commands.UpdateCommand(ServiceManager.Commands.FindCommand(name, "Database"), null)).ToArray();
                    // New SQL (the start page's link, the NewSql startup action) opens an untitled SQL document.
                    newSql = ServiceManager.Commands.InvokeCommand("NewSql", "Standard", null);
                    sqlDocument = ServiceManager.Documents.Single();
                    ServiceManager.Documents.CloseDocuments(new[] { sqlDocument }, SaveOptions.None);
                    close();
                });
            }, messages, missing, "/datacompare");

            Assert.Equal(0, exitCode);
            Assert.Equal(new[] { "New SQL", "&Open File...", "&Save", "Save &All", "Cu&t", "&Copy", "&Paste", "&Undo", "&Redo" }, standardItems);
            Assert.True(toolbarsApart);
            Assert.Equal(new[] { "&File", "&View", "&Database", "&Comparison", "&SQL", "PostgreSql", "&Tools", "&Window", "&Help" }, menus);
            Assert.DoesNotContain(CommandStatus.Unchanged, connectionCommands);
            Assert.DoesNotContain(CommandStatus.Unchanged, providerCommands);
            Assert.IsType<DatabaseExplorer>(explorer);
            Assert.Equal(CommandStatus.Valid, newSqlToolStatus);
            Assert.Equal(CommandStatus.Valid, newSql);
            Assert.IsType<Devart.SytaTor.PostgreSql.PgSqlDocument>(sqlDocument);
            Assert.Equal("SQLQuery1.sql", sqlDocument.Moniker);
            Assert.True(newSqlTool.Enabled && newSqlTool.Visible);
            // New Data Comparison is enabled: the compare module has its wizard.
            Assert.Equal(CommandStatus.Valid, dataComparisonTool);
            // The start page is shown with its workspace links and the startup action of the options.
            Assert.IsType<Devart.SytaTor.StartPage.StartPageControl>(startPage);
            Assert.Equal("Show the Start Page", startupAction);
            Assert.Equal(sql, recentFile);
            Assert.Single(recentComparisons);
            Assert.Equal("a", versionControlSide);
            // The path (absolute: it starts with "/") reaches OpenFile at first idle; the switch does not.
            Assert.Equal(new[] { string.Format("The file \"{0}\" does not exist.", missing) }, messages.Errors);
        }

        /// <summary>
        /// Database > New Data Comparison opens the compare module's wizard, as Comparison > New
        /// Data Comparison does.
        /// </summary>
        [Fact]
        public void DatabaseMenuNewDataComparisonOpensTheComparisonWizard()
        {
            string wizard = null;
            RunningShell.Run(() =>
            {
                Form main = Application.OpenForms[0];
                // Runs in the wizard's modal loop.
                main.BeginInvoke((MethodInvoker)delegate
                {
                    Form shown = Application.OpenForms.Cast<Form>().LastOrDefault(f => f != main);
                    wizard = shown == null ? null : shown.GetType().Name + ": " + shown.Text;
                    shown?.Close();
                });
                ServiceManager.Commands.InvokeCommand("DataComparisonNew", "Database", null);
            });
            Assert.Equal("WizardForm: New Data Comparison", wizard);
        }

        /// <summary>
        /// Execute Script invoked by name, as the start page's link does, with a saved connection
        /// and none current in Database Explorer opens its wizard on the first saved connection.
        /// </summary>
        [Fact]
        public void ExecuteScriptByNameWithoutACurrentConnectionOpensTheWizardOnTheFirstSaved()
        {
            string first = null, shown = null;
            RunningShell.Run(() =>
            {
                IDataConnectionService connections = ServiceManager.GetService<IDataConnectionService>();
                IDataConnection connection = connections.CreateConnection(Devart.SytaTor.Constants.PgSqlProviderId, ProviderDatabase.Server("postgres"), "script", false);
                ((TreeView)((Control)ServiceManager.GetService<IExplorerService>()).Controls["tree"]).SelectedNode = null;
                first = connections[0].Name;
                Form main = Application.OpenForms[0];
                // Runs in the wizard's modal loop.
                main.BeginInvoke((MethodInvoker)delegate
                {
                    Form wizard = Application.OpenForms.Cast<Form>().LastOrDefault(f => f != main);
                    shown = wizard == null ? null : Descendants(wizard).OfType<ComboBox>().First().Text;
                    wizard?.Close();
                });
                ServiceManager.Commands.InvokeCommand("ExecuteScript", "Database", null);
                connections.RemoveConnection(connection);
            });
            Assert.Equal(first, shown);
        }
    }
}
