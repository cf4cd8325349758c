using System;
using System.Windows.Forms;
using Devart.Data.PostgreSql;
using Devart.Shell;
using Xunit;

namespace SytaTor.Tests
{
    /// <summary>
    /// Errors in the running shell (under xvfb-run): one that a window's event handler lets through
    /// gets the error report with the open connections, a database error the provider's message,
    /// a cancelled operation nothing; the program goes on.
    /// </summary>
    [Collection("ServiceManager")]
    public class ErrorReportTests : IClassFixture<ProviderDatabase>
    {
        private readonly ProviderDatabase db;

        public ErrorReportTests(ProviderDatabase db) => this.db = db;

        [Fact]
        public void HandlerErrorsGetTheReportDatabaseErrorsTheProvidersMessageAndCancelsNothing()
        {
            RecordingMessages messages = new RecordingMessages();
            string providerMessage = null;
            RunningShell.Run(close =>
            {
                RunningShell.Connect(db);
                Application.OnThreadException(new InvalidOperationException("in a handler"));
                try
                {
                    new PgSqlConnection(db.ConnectionString().Replace("Password=", "Password=wrong")).Open();
                }
                catch (PgSqlException ex)
                {
                    providerMessage = ex.Message;
                    ServiceManager.HandleException(this, ex);
                }
                ServiceManager.HandleException(this, new OperationAbortedException());
                close();
            }, messages);

            Assert.Equal(2, messages.Errors.Count);
            Assert.Contains("in a handler", messages.Errors[0]);
            Assert.Contains("[Connections]", messages.Errors[0]);
            Assert.Contains(db.Name, messages.Errors[0]);
            Assert.Equal(providerMessage, messages.Errors[1]);
        }
    }
}
