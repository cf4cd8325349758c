using System;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Devart.Data.PostgreSql;
using Devart.Shell;
using Devart.SytaTor;
using Devart.SytaTor.PostgreSql;
using Devart.SytaTor.Studio;
using Moq;
using Xunit;

namespace SytaTor.Tests
{
    /// <summary>
    /// A script run by the PostgreSQL executor on a worker thread inside the running shell (under
    /// xvfb-run). The connection support is a mock over the provider's own connection, since
    /// PgSqlDataConnectionSupport needs the provider module, which is not loaded yet.
    /// </summary>
    [Collection("ServiceManager")]
    public class SqlDocumentTests : IClassFixture<ProviderDatabase>
    {
        private readonly ProviderDatabase db;

        public SqlDocumentTests(ProviderDatabase db) => this.db = db;

        static Mock<IDataConnectionSupport> Support(PgSqlConnection connection)
        {
            var support = new Mock<IDataConnectionSupport>();
            support.Setup(s => s.IsOpen).Returns(true);
            support.Setup(s => s.LockIDbConnection()).Returns(connection);
            support.Setup(s => s.CreateCommand(It.IsAny<string>())).Returns((string text) => new PgSqlCommand(text));
            support.Setup(s => s.CreateScript(It.IsAny<string>())).Returns((string text) => new PgSqlScript(text, null));
            support.Setup(s => s.CreateDataSet()).Returns(() => new PgSqlDataSet());
            support.Setup(s => s.CreateDataTable()).Returns(() => new PgSqlDataTable());
            return support;
        }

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
            Exception failure = null;
            Thread thread = new Thread(() =>
            {
                try
                {
                    using (PgSqlConnection connection = db.Open())
                    {
                        SytaTorShell shell = new SytaTorShell(SytaTorShell.CreateParameters(new OracleDataCompareProductInfo()));
                        EventHandler idle = null;
                        idle = delegate
                        {
                            Application.Idle -= idle;
                            var doc = new PgSqlDocument(ServiceManager.GetContainer(Devart.SytaTor.Constants.PgSqlProviderId), file, "Text", System.Text.Encoding.UTF8, null, null);
                            doc.Load(file);
                            doc.ConnectionSupport = Support(connection).Object;
                            loaded = doc.Sql;
                            window = ServiceManager.Windows.CreateDocumentWindow(doc).Caption;
                            doc.SqlExecutor.ShowData += (s, e) => results = e.DataSet;
                            doc.SqlExecutor.Done += delegate
                            {
                                doc.Save(copy, 0, false);
                                Application.OpenForms[0].BeginInvoke((MethodInvoker)Application.OpenForms[0].Close);
                            };
                            doc.StartExecution();
                        };
                        Application.Idle += idle;
                        Program.Start(shell, new[] { "SytaTor.exe" });
                    }
                }
                catch (Exception ex)
                {
                    failure = ex;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(TimeSpan.FromSeconds(60)), "The shell did not close.");

            Assert.True(failure == null, failure?.ToString());
            Assert.Equal("SELECT name FROM item ORDER BY id", loaded);
            Assert.Equal(System.IO.Path.GetFileName(file), window);
            Assert.Equal(new object[] { "one", "two" }, results.Tables[0].Rows.Cast<DataRow>().Select(r => r[0]));
            Assert.Equal(loaded, System.IO.File.ReadAllText(copy));
            System.IO.File.Delete(file);
            System.IO.File.Delete(copy);
        }

        [Fact]
        public void ScriptShowsRowsAndPutsTheFailingStatementInTheErrorList()
        {
            DataSet results = null;
            IError[] errors = null;
            string prompt = null;
            Exception failure = null;
            Thread thread = new Thread(() =>
            {
                try
                {
                    using (PgSqlConnection connection = db.Open())
                    {
                        var support = Support(connection);
                        var messages = new Mock<IMessageService>();
                        // The Stop / Continue / Ignore All Errors question: Continue.
                        messages.Setup(m => m.ShowCustomMessage(null, It.IsAny<string>(), It.IsAny<string>(), It.IsAny<string[]>(), 0, 1, MessageBoxIcon.Warning))
                            .Callback((IWin32Window o, string text, string c, string[] b, int d, int x, MessageBoxIcon i) => prompt = text).Returns(1);
                        SytaTorShell shell = new SytaTorShell(SytaTorShell.CreateParameters(new OracleDataCompareProductInfo()));
                        ServiceManager.AddServiceFactory<IMessageService>(() => messages.Object);
                        EventHandler idle = null;
                        idle = delegate
                        {
                            Application.Idle -= idle;
                            PgSqlExecutor executor = new PgSqlExecutor { ConnectionSupport = support.Object, Moniker = "script.sql", Name = "script.sql" };
                            executor.Sql = "SELECT id, name FROM item ORDER BY id;\n  SELECT nosuch FROM item;\nSELECT count(*) FROM item";
                            executor.ShowData += (s, e) => results = e.DataSet;
                            executor.Done += delegate
                            {
                                errors = Enumerable.Range(0, ServiceManager.ErrorList.Count).Select(i => ServiceManager.ErrorList[i]).ToArray();
                                Application.OpenForms[0].BeginInvoke((MethodInvoker)Application.OpenForms[0].Close);
                            };
                            executor.Start();
                        };
                        Application.Idle += idle;
                        Program.Start(shell, new[] { "SytaTor.exe" });
                    }
                }
                catch (Exception ex)
                {
                    failure = ex;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(TimeSpan.FromSeconds(60)), "The shell did not close.");

            Assert.Null(failure);
            // The run went on after the error: both result sets are shown.
            Assert.Equal(new[] { "Table1", "Table2" }, results.Tables.Cast<DataTable>().Select(t => t.TableName));
            Assert.Equal(new object[] { 1, "one", 2, "two" }, results.Tables[0].Rows.Cast<DataRow>().SelectMany(r => r.ItemArray));
            Assert.Equal(2L, results.Tables[1].Rows[0][0]);
            IError error = Assert.Single(errors);
            Assert.Equal(ErrorCategory.Error, error.Category);
            Assert.Contains("nosuch", error.Description);
            Assert.Equal(("script.sql", 2, 3), (error.Moniker, error.Line, error.Column));
            Assert.Contains(error.Description, prompt);
        }
    }
}
