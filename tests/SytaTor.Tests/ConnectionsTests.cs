using System;
using System.Collections;
using System.Linq;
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
        private readonly ProviderDatabase db;

        public ConnectionsTests(ProviderDatabase db) => this.db = db;

        [Fact]
        public void ConnectionIsSavedAndOpensFromTheSavedList()
        {
            string name = "test " + db.Name, database = null;
            Type support = null;
            RunningShell.Run(() =>
            {
                IDataConnectionService connections = ServiceManager.GetService<IDataConnectionService>();
                connections.CreateConnection(Devart.SytaTor.Constants.PgSqlProviderId, db.ConnectionString(), name, false);
                connections.SaveConnections();
                // The list as the next run reads it from the registry.
                DataConnectionService saved = new DataConnectionService();
                IDataConnection connection = saved.Cast<IDataConnection>().Single(c => c.Name == name);
                connection.ConnectionSupport.Open();
                support = connection.ConnectionSupport.GetType();
                database = connection.ConnectionSupport.Database;
                connection.Close();
                connections.RemoveConnection(connections.Cast<IDataConnection>().Single(c => c.Name == name));
                connections.SaveConnections();
            });

            Assert.Equal(typeof(Devart.SytaTor.PostgreSql.PgSqlDataConnectionSupport), support);
            Assert.Equal(db.Name, database);
        }
    }
}
