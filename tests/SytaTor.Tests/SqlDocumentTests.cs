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
        /// A .sql file opened in a PgSqlDocument (in its window), run by its executor, saved as
        /// another file.
        /// </summary>
        [Fact]
        public void PgSqlDocumentLoadsRunsAndSavesSqlFile()
        {
            string file = System.IO.Path.GetTempFileName() + ".sql", copy = file + ".copy.sql";
            System.IO.File.WriteAllText(file, "SELECT name FROM item ORDER BY id");
            string loaded = null, window = null;
            DataSet results = null;
            RunningShell.Run(close =>
            {
                var doc = new PgSqlDocument(ServiceManager.GetContainer(Devart.SytaTor.Constants.PgSqlProviderId), file, "Text", System.Text.Encoding.UTF8, null, null);
                doc.Load(file);
                doc.ConnectionSupport = RunningShell.Connect(db);
                loaded = doc.Sql;
                window = ServiceManager.Windows.CreateDocumentWindow(doc).Caption;
                doc.SqlExecutor.ShowData += (s, e) => results = e.DataSet;
                doc.SqlExecutor.Done += delegate
                {
                    doc.Save(copy, 0, false);
                    close();
                };
                doc.StartExecution();
            });

            Assert.Equal("SELECT name FROM item ORDER BY id", loaded);
            Assert.Equal(System.IO.Path.GetFileName(file), window);
            Assert.Equal(new object[] { "one", "two" }, results.Tables[0].Rows.Cast<DataRow>().Select(r => r[0]));
            Assert.Equal(loaded, System.IO.File.ReadAllText(copy));
            System.IO.File.Delete(file);
            System.IO.File.Delete(copy);
        }

        /// <summary>
        /// Stop during a long statement: the provider's cancel request ends it at once, the run
        /// ends as stopped, and the connection runs the next statement.
        /// </summary>
        [Fact]
        public void StopEndsALongStatementAndTheConnectionStaysUsable()
        {
            TimeSpan stopTook = TimeSpan.MaxValue;
            bool canceled = false;
            object after = null;
            RunningShell.Run(close =>
            {
                IDataConnectionSupport connection = RunningShell.Connect(db);
                PgSqlExecutor executor = new PgSqlExecutor { ConnectionSupport = connection, Moniker = "sleep.sql", Name = "sleep.sql", Sql = "select pg_sleep(30)" };
                executor.Canceled += delegate { canceled = true; };
                executor.Done += delegate
                {
                    System.Windows.Forms.Application.OpenForms[0].BeginInvoke((Action)delegate
                    {
                        IDbConnection locked = connection.LockIDbConnection();
                        try
                        {
                            IDbCommand command = locked.CreateCommand();
                            command.CommandText = "select count(*) from item";
                            after = command.ExecuteScalar();
                        }
                        finally
                        {
                            connection.UnlockIDbConnection(locked);
                        }
                        close();
                    });
                };
                executor.Start();
                var timer = new System.Windows.Forms.Timer { Interval = 1500 };
                timer.Tick += delegate
                {
                    timer.Stop();
                    var watch = System.Diagnostics.Stopwatch.StartNew();
                    executor.Cancel();
                    stopTook = watch.Elapsed;
                };
                timer.Start();
            }, new RecordingMessages());

            Assert.True(stopTook < TimeSpan.FromSeconds(5), "Stop took " + stopTook);
            Assert.True(canceled);
            Assert.Equal(2L, after);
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
