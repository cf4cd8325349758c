using System;
using System.Data;
using System.Linq;
using Devart.Shell;
using Devart.SytaTor;
using Devart.SytaTor.PostgreSql;
using Xunit;

namespace SytaTor.Tests
{
    /// <summary>
    /// A script run by the PostgreSQL executor on a worker thread inside the running shell (under
    /// xvfb-run), over the database's connection as the program makes it.
    /// </summary>
    [Collection("ServiceManager")]
    public class SqlDocumentTests : IClassFixture<ProviderDatabase>
    {
        private readonly ProviderDatabase db;

        public SqlDocumentTests(ProviderDatabase db) => this.db = db;

        /// <summary>
        /// A new SQL document (New SQL) on the database's connection, holding sql; the rows of its
        /// runs go to show.
        /// </summary>
        private PgSqlDocument NewDocument(string sql, Action<DataSet> show)
        {
            ServiceManager.Commands.InvokeCommand("NewSql", "Standard", null);
            var doc = (PgSqlDocument)ServiceManager.Documents.Single();
            doc.ConnectionSupport = RunningShell.Connect(db);
            doc.Sql = sql;
            doc.SqlExecutor.ShowData += (s, e) => show(e.DataSet);
            return doc;
        }

        /// <summary>
        /// A .sql file opened as the program opens files, run from the SQL document's commands
        /// (group "Document", as StudioUI's SQL menu invokes them): Execute runs the whole text and
        /// puts the server's error in the Error List at the name it quotes; Execute Current
        /// Statement runs the statement at the caret and shows its rows, and again with the focus in
        /// their grid (the new rows replace them); after an edit, Save
        /// writes the file and the tab loses its "*".
        /// </summary>
        [Fact]
        public void SqlDocumentRunsItsTextFromItsCommandsAndSavesCleanly()
        {
            string file = System.IO.Path.GetTempFileName() + ".sql";
            System.IO.File.WriteAllText(file, "select name from item order by id;\nselect * from nope;");
            IError error = null;
            DataSet rows = null;
            string captionBefore = null, captionAfter = null;
            System.Windows.Forms.TabControl results = null;
            bool gridFocused = false;
            int resultPages = 0;
            System.Drawing.Color keyword = default(System.Drawing.Color), plain = default(System.Drawing.Color);
            RunningShell.Run(close =>
            {
                Assert.True(((Devart.Shell.Studio.StudioShell)ServiceManager.Shell).OpenFile(file, null));
                var doc = (PgSqlDocument)ServiceManager.Documents.Single();
                doc.ConnectionSupport = RunningShell.Connect(db);
                var editor = (ICodeEditor)doc.Views["Text"].Control;
                ((TextEditorService)ServiceManager.TextEditors).ActiveEditor = editor;
                // PostgreSQL highlighting: the keyword and the name in their colours.
                var box = (System.Windows.Forms.RichTextBox)editor;
                box.Select(0, 6);
                keyword = box.SelectionColor;
                box.Select(17, 4);
                plain = box.SelectionColor;
                box.Select(0, 0);
                int runs = 0;
                doc.SqlExecutor.ShowData += (s, e) => rows = e.DataSet;
                doc.SqlExecutor.Done += delegate
                {
                    System.Windows.Forms.Application.OpenForms[0].BeginInvoke((Action)delegate
                    {
                        if (++runs == 1)
                        {
                            error = ServiceManager.ErrorList[0];
                            editor.CaretPosition = new System.Drawing.Point(5, 0);
                            ServiceManager.Commands.InvokeCommand("ExecuteCurrent", "Document", null);
                            return;
                        }
                        if (runs == 2)
                        {
                            // A click in the result grid gives it the focus; running again replaces it.
                            results = (System.Windows.Forms.TabControl)((System.Windows.Forms.Control)doc.Views["Data"].Control).Controls[0];
                            var grid = results.TabPages[0].Controls[0];
                            grid.Focus();
                            gridFocused = grid.Focused;
                            ServiceManager.Commands.InvokeCommand("ExecuteCurrent", "Document", null);
                            return;
                        }
                        resultPages = results.TabCount;
                        doc.Window.ActiveView = doc.Views["Text"];
                        // Typed at the end of the text.
                        editor.CaretPosition = new System.Drawing.Point(19, 1);
                        ((System.Windows.Forms.TextBoxBase)editor).SelectedText = "\n-- checked";
                        captionBefore = doc.Window.Caption;
                        ServiceManager.Commands.InvokeCommand("Save", "Standard", null);
                        captionAfter = doc.Window.Caption;
                        close();
                    });
                };
                ServiceManager.Commands.InvokeCommand("Execute", "Document", null);
            }, new RecordingMessages());

            Assert.Equal((System.Drawing.Color.Blue, System.Drawing.SystemColors.WindowText), (keyword, plain));
            Assert.Contains("nope", error.Description);
            Assert.Equal((2, 15), (error.Line, error.Column));
            Assert.Equal((true, 1), (gridFocused, resultPages));
            Assert.Equal(new object[] { "one", "two" }, rows.Tables[0].Rows.Cast<DataRow>().Select(r => r[0]));
            string name = System.IO.Path.GetFileName(file);
            Assert.Equal((name + " *", name), (captionBefore, captionAfter));
            Assert.EndsWith("-- checked", System.IO.File.ReadAllText(file));
            System.IO.File.Delete(file);
        }

        /// <summary>
        /// A document's statements run in its DatabaseName (the synchronization wizard's script
        /// gets the target's), not in its connection's own database.
        /// </summary>
        [Fact]
        public void SqlDocumentRunsInItsDatabaseName()
        {
            DataSet rows = Execute("select current_database()", "postgres");

            Assert.Equal("postgres", rows.Tables[0].Rows[0][0]);
        }

        /// <summary>
        /// The rows of sql run by Execute in a new SQL document (in the database named, if any).
        /// </summary>
        private DataSet Execute(string sql, string databaseName = null)
        {
            DataSet rows = null;
            RunningShell.Run(close =>
            {
                var doc = NewDocument(sql, data => rows = data);
                if (databaseName != null)
                    doc.DatabaseName = databaseName;
                doc.SqlExecutor.Done += delegate
                {
                    doc.SetModified(false);
                    close();
                };
                ServiceManager.Commands.InvokeCommand("Execute", "Document", null);
            });
            return rows;
        }

        /// <summary>
        /// A query that returns no rows still gives a table with its columns, for its grid's headers.
        /// </summary>
        [Fact]
        public void QueryWithNoRowsGivesATableWithItsColumns()
        {
            DataSet rows = Execute("SELECT id, name FROM item WHERE false");

            DataTable table = Assert.Single(rows.Tables.Cast<DataTable>());
            Assert.Empty(table.Rows);
            Assert.Equal(new[] { "id", "name" }, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
        }

        /// <summary>
        /// Stop (the document's StopExecution command) during a long statement: the provider's
        /// cancel request ends it at once, the run ends as stopped, and the document's connection
        /// runs the next statement.
        /// </summary>
        [Fact]
        public void StopEndsALongStatementAndTheConnectionStaysUsable()
        {
            TimeSpan stopTook = TimeSpan.MaxValue;
            bool canceled = false;
            int runs = 0;
            DataSet after = null;
            var msgs = new RecordingMessages();
            RunningShell.Run(close =>
            {
                var doc = NewDocument("select pg_sleep(30)", data => after = data);
                doc.SqlExecutor.Canceled += delegate { canceled = true; };
                doc.SqlExecutor.Done += delegate
                {
                    System.Windows.Forms.Application.OpenForms[0].BeginInvoke((Action)delegate
                    {
                        if (runs++ == 0)
                        {
                            doc.Sql = "select count(*) from item";
                            ServiceManager.Commands.InvokeCommand("Execute", "Document", null);
                        }
                        else
                        {
                            doc.SetModified(false);
                            close();
                        }
                    });
                };
                ServiceManager.Commands.InvokeCommand("Execute", "Document", null);
                var timer = new System.Windows.Forms.Timer { Interval = 1500 };
                timer.Tick += delegate
                {
                    timer.Stop();
                    // Stop is the active document's: its tab is brought forward as a user would.
                    ((IWindow)doc.Window).Activate();
                    var watch = System.Diagnostics.Stopwatch.StartNew();
                    ServiceManager.Commands.InvokeCommand("StopExecution", "Document", null);
                    stopTook = watch.Elapsed;
                };
                timer.Start();
            }, msgs);

            Assert.True(stopTook < TimeSpan.FromSeconds(5), "Stop took " + stopTook);
            Assert.True(canceled);
            Assert.Equal(2L, after.Tables[0].Rows[0][0]);
        }

        /// <summary>
        /// Execute of a text with a parameter asks for it in the provider's parameters editor (the
        /// PostgreSQL types): a value that is no Int keeps the dialog open with the error, then 2
        /// as Int runs the query with it.
        /// </summary>
        [Fact]
        public void ExecuteAsksForAParameterWithPostgreSqlTypesAndUsesIt()
        {
            var messages = new RecordingMessages();
            object editor = null;
            bool stayedOpen = false;
            DataSet rows = null;
            RunningShell.Run(close =>
            {
                var doc = NewDocument("select name from item where id = :p", data => rows = data);
                doc.SqlExecutor.Done += delegate
                {
                    doc.SetModified(false);
                    close();
                };
                var timer = new System.Windows.Forms.Timer { Interval = 200 };
                timer.Tick += delegate
                {
                    var form = System.Windows.Forms.Application.OpenForms.OfType<ParametersForm>().FirstOrDefault();
                    if (form == null)
                        return;
                    System.Windows.Forms.Control Find(System.Windows.Forms.Control parent, string name) =>
                        parent.Controls.Find(name, true).Single();
                    editor = form.Controls.OfType<ParametersControl>().Single();
                    var type = (System.Windows.Forms.ComboBox)Find(form, "cbDataType");
                    var value = Find(form, "edValue");
                    type.SelectedItem = Devart.Data.PostgreSql.PgSqlType.Int;
                    value.Focus();
                    value.Text = messages.Errors.Count == 0 ? "two" : "2";
                    ((System.Windows.Forms.Button)form.AcceptButton).PerformClick();
                    if (messages.Errors.Count == 1 && form.Visible)
                        stayedOpen = true;
                    else
                        timer.Stop();
                };
                timer.Start();
                ServiceManager.Commands.InvokeCommand("Execute", "Document", null);
            }, messages);

            Assert.IsType<PgSqlCommandParametersEditor>(editor);
            Assert.True(stayedOpen);
            Assert.Contains("Int", Assert.Single(messages.Errors));
            Assert.Equal("two", rows.Tables[0].Rows.Cast<DataRow>().Single()[0]);
        }

        /// <summary>
        /// The Execute Script wizard (made by the provider's wizard factory, as the program makes
        /// it): Cancel during a long statement stops it at once and the finish page says so; the
        /// next file runs on the same connection, its INSERT once, its failing statement counted.
        /// </summary>
        [Fact]
        public void ExecuteScriptWizardStopsALongStatementAndRunsTheNextFile()
        {
            string slow = System.IO.Path.GetTempFileName(), bad = System.IO.Path.GetTempFileName();
            System.IO.File.WriteAllText(slow, "select pg_sleep(30);\ninsert into item values (8, 'late');\n");
            System.IO.File.WriteAllText(bad, "insert into item values (9, 'nine');\nselect * from nope;\nselect 1;\n");
            var messages = new RecordingMessages { Answer = true };
            var results = new System.Collections.Generic.List<string>();
            TimeSpan stopTook = TimeSpan.MaxValue;
            object nine = null, late = null;
            RunningShell.Run(close =>
            {
                IDataConnectionSupport connection = RunningShell.Connect(db);
                var factory = (Devart.Shell.IWizardFactory)connection.Factory.CreateObject("WizardFactory");
                foreach (string file in new[] { slow, bad })
                {
                    var wizard = (Devart.SytaTor.Wizards.ExecuteScriptWizard)factory.CreateWizard("ExecuteScriptWizard");
                    // As a large file's Execute does (SqlDocument.Load).
                    wizard.ConnectionSupport = connection;
                    wizard.ConnectionName = connection.DataConnection.Name;
                    wizard.DatabaseName = connection.Database;
                    wizard.FileName = file;
                    var started = System.Diagnostics.Stopwatch.StartNew();
                    var timer = new System.Windows.Forms.Timer { Interval = 100 };
                    bool running = false;
                    timer.Tick += delegate
                    {
                        if (!running)
                        {
                            running = true;
                            wizard.Action();
                        }
                        else if (wizard.CurrentPageId == "PageFinish")
                        {
                            timer.Stop();
                            results.Add((string)wizard.GetProperty("ResultMessage"));
                            wizard.Action();
                        }
                        else if (file == slow && started.ElapsedMilliseconds > 1500 && stopTook == TimeSpan.MaxValue)
                        {
                            var watch = System.Diagnostics.Stopwatch.StartNew();
                            wizard.Abort();
                            stopTook = watch.Elapsed;
                        }
                    };
                    timer.Start();
                    wizard.Execute();
                }
                IDbConnection locked = connection.LockIDbConnection();
                try
                {
                    IDbCommand command = locked.CreateCommand();
                    command.CommandText = "select count(*) from item where id = 9";
                    nine = command.ExecuteScalar();
                    command.CommandText = "select count(*) from item where id = 8";
                    late = command.ExecuteScalar();
                    command.CommandText = "delete from item where id = 9";
                    command.ExecuteNonQuery();
                }
                finally
                {
                    connection.UnlockIDbConnection(locked);
                }
                close();
            }, messages);

            Assert.True(stopTook < TimeSpan.FromSeconds(5), "Cancel took " + stopTook);
            Assert.Equal(new[] { "Stopped by the user.", "The script has run with 1 error(s)." }, results);
            Assert.Equal((1L, 0L), (nine, late));
            System.IO.File.Delete(slow);
            System.IO.File.Delete(bad);
        }

        /// <summary>
        /// A line a run writes from its worker reaches the Output window once, also when the
        /// window is made while the line is still on its way to the main thread.
        /// </summary>
        [Fact]
        public void OutputWindowShowsALineOfAWorkerOnce()
        {
            string text = null;
            RunningShell.Run(() =>
            {
                var worker = new System.Threading.Thread(() => ServiceManager.Output.OutputString("General", "first line", true));
                worker.Start();
                worker.Join();
                ServiceManager.Output.Window.Activate();
                System.Windows.Forms.Application.DoEvents();
                text = ServiceManager.Output.Window.HostedControl.Controls[0].Text;
            });
            Assert.Equal(1, text.Split(new[] { "first line" }, StringSplitOptions.None).Length - 1);
        }

        /// <summary>
        /// The editor of a closed SQL document is no longer the active one: the commands' idle
        /// update (Execute Selection reads the active editor) runs for the next SQL document, opened
        /// while a dialog holds the keyboard (as a synchronization to the SQL editor opens it).
        /// </summary>
        [Fact]
        public void IdleUpdateRunsAfterAnSqlDocumentIsClosed()
        {
            RunningShell.Run(() =>
            {
                ServiceManager.Commands.InvokeCommand("NewSql", "Standard", null);
                ServiceManager.Documents.CloseDocuments(ServiceManager.Documents.ToArray(), SaveOptions.None);
                System.Windows.Forms.Form main = System.Windows.Forms.Application.OpenForms[0];
                main.Enabled = false;
                ServiceManager.Commands.InvokeCommand("NewSql", "Standard", null);
                main.Enabled = true;
                ((CommandBarService)ServiceManager.CommandBars).UpdateItems();
            });
        }

        /// <summary>
        /// Undo and Redo (the Standard toolbar's, invoked by name) take back an edit typed in an SQL
        /// document and make it again.
        /// </summary>
        [Fact]
        public void UndoAndRedoTakeBackAndRedoATypedEdit()
        {
            string typed = null, undone = null, redone = null;
            RunningShell.Run(() =>
            {
                ServiceManager.Commands.InvokeCommand("NewSql", "Standard", null);
                var doc = (PgSqlDocument)ServiceManager.Documents.Single();
                doc.Text = "select 1";
                var editor = (System.Windows.Forms.TextBoxBase)doc.Views["Text"].Control;
                editor.Select(editor.TextLength, 0);
                editor.SelectedText = " from item";
                typed = editor.Text;
                ServiceManager.Commands.InvokeCommand("Undo", "Standard", null);
                undone = editor.Text;
                ServiceManager.Commands.InvokeCommand("Redo", "Standard", null);
                redone = editor.Text;
            });
            Assert.Equal(("select 1 from item", "select 1", "select 1 from item"), (typed, undone, redone));
        }

        /// <summary>
        /// Execute of a script shows the Output window's tab and leaves the document's tab selected.
        /// </summary>
        [Fact]
        public void ExecuteLeavesTheDocumentsTabSelected()
        {
            IWindow selected = null, window = null;
            bool outputShown = false;
            RunningShell.Run(close => System.Windows.Forms.Application.OpenForms[0].BeginInvoke((Action)delegate
            {
                // After the shell's first idle work (the start page).
                var doc = NewDocument("select 1;\nselect 2;", data => { });
                doc.SqlExecutor.Done += delegate
                {
                    System.Windows.Forms.Application.OpenForms[0].BeginInvoke((Action)delegate
                    {
                        (selected, window, outputShown) = (ServiceManager.Windows.ActiveWindow, doc.Window, ServiceManager.Output.Window.Visible);
                        doc.SetModified(false);
                        close();
                    });
                };
                ServiceManager.Commands.InvokeCommand("Execute", "Document", null);
            }));
            Assert.Equal((window, true), (selected, outputShown));
        }

        [Fact]
        public void ScriptShowsRowsAndPutsTheFailingStatementInTheErrorList()
        {
            DataSet results = null;
            IError[] errors = null;
            // The Stop / Continue / Ignore All Errors question is answered Continue.
            var messages = new RecordingMessages();
            RunningShell.Run(close =>
            {
                PgSqlExecutor executor = new PgSqlExecutor { ConnectionSupport = RunningShell.Connect(db), Moniker = "script.sql", Name = "script.sql" };
                executor.Sql = "SELECT id, name FROM item ORDER BY id;\n  SELECT nosuch FROM item;\nSELECT count(*) FROM item";
                executor.ShowData += (s, e) => results = e.DataSet;
                executor.Done += delegate
                {
                    errors = Enumerable.Range(0, ServiceManager.ErrorList.Count).Select(i => ServiceManager.ErrorList[i]).ToArray();
                    close();
                };
                executor.Start();
            }, messages);

            // The run went on after the error: both result sets are shown.
            Assert.Equal(new[] { "Table1", "Table2" }, results.Tables.Cast<DataTable>().Select(t => t.TableName));
            Assert.Equal(new object[] { 1, "one", 2, "two" }, results.Tables[0].Rows.Cast<DataRow>().SelectMany(r => r.ItemArray));
            Assert.Equal(2L, results.Tables[1].Rows[0][0]);
            IError error = Assert.Single(errors);
            Assert.Equal(ErrorCategory.Error, error.Category);
            Assert.Contains("nosuch", error.Description);
            // At the name the server quotes, not at the statement's start.
            Assert.Equal(("script.sql", 2, 10), (error.Moniker, error.Line, error.Column));
            Assert.Contains(error.Description, Assert.Single(messages.Questions));
        }
    }
}
