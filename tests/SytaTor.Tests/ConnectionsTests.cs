/*
 * Exercises the connection service against a live PostgreSQL database from the ProviderDatabase
 * fixture: creating, saving and reloading a connection, opening and closing it through the
 * Database Explorer popup, right-clicking in the Explorer tree, and refusing a duplicate name.
 * Each test does its work inside RunningShell.Run and copies results into locals, and the
 * assertions read those locals only after Run returns. Connection names include db.Name, and each
 * test removes the connections it made so they do not stay in the shared service. The
 * ServiceManager collection attribute makes xUnit run these tests one at a time alongside the
 * other classes that share ServiceManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Devart.Shell;
using Devart.SytaTor;
using Xunit;

namespace SytaTor.Tests
{
    /// <summary>
    /// A connection made, saved and opened again through the connection service and the
    /// provider's PgSqlDataConnectionSupport, in the running shell (under xvfb-run).
    /// </summary>
    [Collection("ServiceManager")]
    public class ConnectionsTests : IClassFixture<ProviderDatabase>
    {
        /// <summary>
        /// One fixture instance is shared by all tests of this class, so every test uses the same
        /// database and db.Name.
        /// </summary>
        private readonly ProviderDatabase db;

        public ConnectionsTests(ProviderDatabase db) => this.db = db;

        [Fact]
        public void ConnectionIsSavedAndOpensFromTheSavedList()
        {
            // Because the name includes db.Name, the Single lookups below match exactly the
            // connection this test made.
            string name = "test " + db.Name, database = null;
            Type support = null;
            RunningShell.Run(() =>
            {
                IDataConnectionService connections = ServiceManager.GetService<IDataConnectionService>();
                connections.CreateConnection(Devart.SytaTor.Constants.PgSqlProviderId, db.ConnectionString(), name, false);
                // The connection must be saved before the second service is built; otherwise the
                // reloaded list would not contain it and Single would throw.
                connections.SaveConnections();
                // The list as the next run reads it from the registry.
                DataConnectionService saved = new DataConnectionService();
                // This is the reloaded copy, not the instance returned by CreateConnection, so the
                // assertions check what survived the save and load.
                IDataConnection connection = saved.Cast<IDataConnection>().Single(c => c.Name == name);
                connection.ConnectionSupport.Open();
                support = connection.ConnectionSupport.GetType();
                // ConnectionSupport.Database is read while the connection is open, and the
                // connection is closed before any cleanup.
                database = connection.ConnectionSupport.Database;
                connection.Close();
                // The connection is removed from the live service, found again by name, and saved
                // again, so the stored list no longer holds the test connection.
                connections.RemoveConnection(connections.Cast<IDataConnection>().Single(c => c.Name == name));
                connections.SaveConnections();
            });

            // The support type proves the provider id was kept through saving, and the Database
            // check proves the connection string was kept.
            Assert.Equal(typeof(Devart.SytaTor.PostgreSql.PgSqlDataConnectionSupport), support);
            Assert.Equal(db.Name, database);
        }

        [Fact]
        public void ConnectionOpensAndClosesByTheExplorerPopupsDefaultCommand()
        {
            List<string> commands = null;
            bool opened = false, closed = false;
            RunningShell.Run(() =>
            {
                IDataConnectionService connections = ServiceManager.GetService<IDataConnectionService>();
                // This connection is never saved, and the finally block removes it even when a
                // step of the popup sequence throws.
                IDataConnection connection = connections.CreateConnection(Devart.SytaTor.Constants.PgSqlProviderId, db.ConnectionString(), "popup " + db.Name, false);
                try
                {
                    // As Database Explorer fills the node's menu: each command of its popup provider updated.
                    IPopupProvider popup = ServiceManager.CommandBars.GetPopupProvider(connection.GetType());
                    // The popup yields command names and groups, which are resolved to the shell's
                    // ICommand objects so they can be updated and invoked.
                    List<ICommand> items = popup.GetPopupCommands(connection, null).Select(i => ServiceManager.Commands.FindCommand(i.CommandName, i.CommandGroup)).ToList();
                    // Every command is forced to enabled and visible first, so the visibility read
                    // next is decided only by the provider's UpdateCommand.
                    items.ForEach(c => { c.Enabled = c.Visible = true; popup.UpdateCommand(c, connection); });
                    commands = items.Where(c => c.Visible).Select(c => c.Name).ToList();
                    // Exactly one command may carry DefaultItem; Single fails the test if none or
                    // several do.
                    ICommand open = items.Single(c => (c.Behaviour & CommandBehaviour.DefaultItem) != 0);
                    popup.InvokeCommand(open, connection);
                    opened = connection.IsOpen;
                    // The same default command is updated against the now open connection and
                    // invoked a second time, and the test expects this second invoke to close the
                    // connection.
                    popup.UpdateCommand(open, connection);
                    popup.InvokeCommand(open, connection);
                    closed = !connection.IsOpen;
                }
                finally
                {
                    connections.RemoveConnection(connection);
                }
            });

            // OpenConnection must be visible for a closed connection, and ModifyConnection must be
            // offered as well.
            Assert.Contains("OpenConnection", commands);
            Assert.Contains("ModifyConnection", commands);
            Assert.True(opened);
            Assert.True(closed);
        }

        /// <summary>
        /// A right-click on a connection in Database Explorer opens the popup of that connection,
        /// not of the one selected before: its Open Connection opens the connection clicked.
        /// </summary>
        [Fact]
        public void ExplorerPopupActsOnTheConnectionRightClicked()
        {
            // firstOpen starts true, so the final assertion also fails if the shell body never
            // assigns it.
            bool firstOpen = true, secondOpen = false;
            RunningShell.Run(() =>
            {
                IDataConnectionService connections = ServiceManager.GetService<IDataConnectionService>();
                IDataConnection first = connections.CreateConnection(Devart.SytaTor.Constants.PgSqlProviderId, db.ConnectionString(), "first " + db.Name, false);
                IDataConnection second = connections.CreateConnection(Devart.SytaTor.Constants.PgSqlProviderId, db.ConnectionString(), "second " + db.Name, false);
                try
                {
                    // The Explorer tool window is activated before its tree is looked up through
                    // the Explorer service's child controls, which are found by the name "tree".
                    ServiceManager.Windows.FindToolWindow(ToolWindows.Explorer).Activate();
                    var tree = (TreeView)((Control)ServiceManager.GetService<IExplorerService>()).Controls["tree"];
                    // Selecting the first connection beforehand makes the test fail if the popup
                    // acts on the selected node rather than on the clicked one.
                    tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Tag == first);
                    // The right button pressed and released over the second, as the window system sends them.
                    var bounds = tree.Nodes.Cast<TreeNode>().Single(n => n.Tag == second).Bounds;
                    // The message's lParam holds y in the high 16 bits and x in the low 16 bits,
                    // two pixels inside the node's top-left corner; for example, Left 20 and Top
                    // 36 give (38 << 16) | 22 = 2490390.
                    IntPtr at = (IntPtr)((bounds.Top + 2) << 16 | (bounds.Left + 2));
                    // WndProc is protected, so it is called through reflection; this feeds the
                    // tree the messages directly, press first and then release, without real
                    // input.
                    MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance);
                    wndProc.Invoke(tree, new object[] { Message.Create(tree.Handle, 0x204, (IntPtr)2, at) });
                    wndProc.Invoke(tree, new object[] { Message.Create(tree.Handle, 0x205, IntPtr.Zero, at) });
                    // The item is found by name in the ContextMenuStrip the tree now shows, and it
                    // is clicked without the menu being displayed to a user.
                    tree.ContextMenuStrip.Items["OpenConnection"].PerformClick();
                    tree.ContextMenuStrip.Close();
                    (firstOpen, secondOpen) = (first.IsOpen, second.IsOpen);
                    // By this point both states have been captured; the second connection is
                    // closed before both connections are removed in the finally block.
                    second.Close();
                }
                finally
                {
                    connections.RemoveConnection(first);
                    connections.RemoveConnection(second);
                }
            });

            // The expected result is only the right-clicked connection open and the previously
            // selected one still closed.
            Assert.Equal((false, true), (firstOpen, secondOpen));
        }

        /// <summary>
        /// A connection renamed to another's name keeps its own, with a message: a script run on
        /// it by its name would run on the other.
        /// </summary>
        [Fact]
        public void ConnectionKeepsItsNameWhenRenamedToAnothersName()
        {
            // The recorder is handed to Run so that error messages raised during the rename are
            // collected instead of being shown.
            RecordingMessages messages = new RecordingMessages();
            string name = null;
            // This overload of Run passes a close callback, and the body calls it as its last
            // step.
            RunningShell.Run(close =>
            {
                IDataConnectionService connections = ServiceManager.GetService<IDataConnectionService>();
                IDataConnection a = connections.CreateConnection(Devart.SytaTor.Constants.PgSqlProviderId, db.ConnectionString(), "a " + db.Name, false);
                IDataConnection b = connections.CreateConnection(Devart.SytaTor.Constants.PgSqlProviderId, db.ConnectionString(), "b " + db.Name, false);
                // Renaming b to a's name is expected to be refused, leaving b's own name in place.
                b.Name = a.Name;
                name = b.Name;
                connections.RemoveConnection(a);
                connections.RemoveConnection(b);
                close();
            }, messages);

            Assert.Equal("b " + db.Name, name);
            // Exactly one error is expected, and its text must match word for word, quoting the
            // name that was refused.
            Assert.Equal(new[] { "A connection named 'a " + db.Name + "' already exists." }, messages.Errors);
        }
    }
}
