using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Devart.Shell;
using Devart.SytaTor;
using Devart.SytaTor.Studio;
using Xunit;

namespace SytaTor.Tests
{
    /// <summary>
    /// Starts the program's shell as the entry point does, on an STA thread (needs a display: run
    /// under xvfb-run, and the HKLM Options key of the install step), runs a test's work at its
    /// first idle and waits until the main window closes; a failure of the work is thrown here.
    /// </summary>
    public static class RunningShell
    {
        static readonly List<IDataConnection> made = new List<IDataConnection>();

        /// <summary>
        /// The work gets the action that removes the connections made by Connect and closes the
        /// main window. Returns the exit code of the start.
        /// </summary>
        public static int Run(Action<Action> atIdle, IMessageService messages = null, params string[] args)
        {
            int exitCode = -1;
            Exception failure = null;
            Thread thread = new Thread(() =>
            {
                try
                {
                    SytaTorShell shell = new SytaTorShell(SytaTorShell.CreateParameters(new OracleDataCompareProductInfo()));
                    if (messages != null)
                        ServiceManager.AddServiceFactory<IMessageService>(() => messages);
                    EventHandler idle = null;
                    idle = delegate
                    {
                        Application.Idle -= idle;
                        Form main = Application.OpenForms[0];
                        Action close = () => main.BeginInvoke((MethodInvoker)delegate
                        {
                            made.ForEach(ServiceManager.GetService<IDataConnectionService>().RemoveConnection);
                            made.Clear();
                            // The work's documents close unsaved (Exit would ask to save the modified ones).
                            ServiceManager.Documents.CloseDocuments(ServiceManager.Documents.ToArray(), SaveOptions.None);
                            main.Close();
                        });
                        try
                        {
                            atIdle(close);
                        }
                        catch (Exception ex)
                        {
                            failure = ex;
                            close();
                        }
                    };
                    Application.Idle += idle;
                    exitCode = Program.Start(shell, new[] { "SytaTor.exe" }.Concat(args).ToArray());
                }
                catch (Exception ex)
                {
                    failure = failure ?? ex;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(TimeSpan.FromSeconds(60)), "The shell did not close.");
            if (failure != null)
                ExceptionDispatchInfo.Capture(failure).Throw();
            return exitCode;
        }

        public static void Run(Action atIdle) => Run(close => { atIdle(); close(); });

        /// <summary>
        /// The database's connection as the program makes one (the connection service, the
        /// provider's DataConnectionSupport), opened.
        /// </summary>
        public static IDataConnectionSupport Connect(ProviderDatabase db) => Connect(db.ConnectionString());

        public static IDataConnectionSupport Connect(string connectionString)
        {
            IDataConnection connection = ServiceManager.GetService<IDataConnectionService>().CreateConnection(Devart.SytaTor.Constants.PgSqlProviderId, connectionString, null, false);
            made.Add(connection);
            connection.ConnectionSupport.Open();
            return connection.ConnectionSupport;
        }
    }
}
