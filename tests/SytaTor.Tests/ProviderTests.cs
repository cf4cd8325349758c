/*
 * A fixture creates a uniquely named PostgreSQL database with an item table of two rows, and the
 * tests open connections to it through the provider to check authentication and SSL, bound
 * parameters, typed reads, transactions, error codes, data tables, notifications and how a
 * script's statements are classed. Server builds every connection string from environment
 * variables with fallbacks, so the fixture and the tests reach the same server. xUnit makes one
 * fixture per test class and calls Dispose after that class's tests, which drops the database.
 * Tests that need more tables create their own (note, tx); no test adds or removes item rows, so
 * counts of two hold throughout.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading;
using Devart.Data.PostgreSql;
using JallaRel.Data;
using Xunit;

namespace SytaTor.Tests
{
    /// <summary>
    /// A throwaway database with a few tables on the test server, dropped after the tests.
    /// </summary>
    public sealed class ProviderDatabase : IDisposable
    {
        /// <summary>
        /// The first 12 hex digits of a GUID in "N" format (no hyphens) give a lower-case name that
        /// can stand unquoted in CREATE and DROP DATABASE, and each fixture instance gets its own.
        /// </summary>
        public readonly string Name = "sytator_provider_" + Guid.NewGuid().ToString("N").Substring(0, 12);

        /// <summary>
        /// Each setting comes from its SYTATOR_TEST_* variable or the fallback; extra goes after
        /// Database, so a caller can add keys or repeat one, as the wrong-password check does with
        /// a second Password key.
        /// </summary>
        public static string Server(string database, string extra = "")
        {
            string Env(string key, string fallback) => Environment.GetEnvironmentVariable(key) ?? fallback;
            return $"Host={Env("SYTATOR_TEST_HOST", "127.0.0.1")};Port={Env("SYTATOR_TEST_PORT", "5432")};User Id={Env("SYTATOR_TEST_USER", "sytator")};" +
                $"Password={Env("SYTATOR_TEST_PASSWORD", "sytator")};Database={database};{extra}";
        }

        /// <summary>
        /// The database is created from "postgres" because a connection cannot name a database that
        /// does not exist yet; row 2 has NULL price and data, row 1 a two-byte bytea in hex form.
        /// </summary>
        public ProviderDatabase()
        {
            Run("postgres", "CREATE DATABASE " + Name);
            Run(Name, "CREATE TABLE item (id int PRIMARY KEY, name text, price numeric(10,2), data bytea); " +
                "INSERT INTO item VALUES (1, 'one', 1.50, '\\x0102'), (2, 'two', NULL, NULL)");
        }

        public string ConnectionString(string extra = "") => Server(Name, extra);

        /// <summary>
        /// The connection comes back already open and belongs to the caller, who must dispose it.
        /// </summary>
        public PgSqlConnection Open(string extra = "")
        {
            PgSqlConnection connection = new PgSqlConnection(ConnectionString(extra));
            connection.Open();
            return connection;
        }

        /// <summary>
        /// Opens a short-lived connection per call; the using closes it even when the statement
        /// fails, and one call may carry several statements separated by ";", as the constructor's
        /// does.
        /// </summary>
        private static void Run(string database, string sql)
        {
            using (PgSqlConnection connection = new PgSqlConnection(Server(database)))
            {
                connection.Open();
                new PgSqlCommand(sql, connection).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Dropped from "postgres", since a session cannot drop its own database; WITH (FORCE) ends
        /// any sessions still connected to it.
        /// </summary>
        public void Dispose() => Run("postgres", "DROP DATABASE " + Name + " WITH (FORCE)");
    }

    /// <summary>
    /// Not in the "ServiceManager" collection: these tests use only the provider, never the shell.
    /// </summary>
    public class ProviderTests : IClassFixture<ProviderDatabase>
    {
        private readonly ProviderDatabase db;

        public ProviderTests(ProviderDatabase db) => this.db = db;

        [Fact]
        public void OpensWithMd5PasswordAndWithSslRequired()
        {
            using (PgSqlConnection plain = db.Open("SSLMode=Disable"))
            using (PgSqlConnection ssl = db.Open("SSLMode=Require"))
            {
                // pg_stat_ssl has a row for each backend; filtering by pg_backend_pid() reports
                // whether this very session uses SSL.
                string query = "SELECT ssl FROM pg_stat_ssl WHERE pid = pg_backend_pid()";
                Assert.Equal(false, new PgSqlCommand(query, plain).ExecuteScalar());
                Assert.Equal(true, new PgSqlCommand(query, ssl).ExecuteScalar());
                Assert.Equal(db.Name, ssl.Database);
            }
            // SQLSTATE 28P01 is invalid_password, raised by Open, not by the constructor.
            using (PgSqlConnection wrong = new PgSqlConnection(db.ConnectionString("Password=wrong")))
                Assert.Equal("28P01", Assert.Throws<PgSqlException>(() => wrong.Open()).ErrorCode);
        }

        [Fact]
        public void RunsDdlAndDmlWithBoundParameters()
        {
            using (PgSqlConnection connection = db.Open())
            {
                // serial fills id, so the inserts bind only body and at.
                new PgSqlCommand("CREATE TABLE note (id serial PRIMARY KEY, body text, at timestamp)", connection).ExecuteNonQuery();
                PgSqlCommand insert = new PgSqlCommand("INSERT INTO note (body, at) VALUES (:body, :at)", connection);
                // Bound values need no escaping, so the single and double quotes reach the table
                // as written.
                insert.Parameters.AddWithValue("body", "it's \"quoted\"");
                insert.Parameters.AddWithValue("at", new DateTime(2024, 2, 29, 13, 14, 15));
                Assert.Equal(1, insert.ExecuteNonQuery());
                // The same command runs again with UnpreparedExecute set, so both ways of
                // executing must insert one row each.
                insert.UnpreparedExecute = true;
                Assert.Equal(1, insert.ExecuteNonQuery());
                // Both inserted rows start with "it", so the update touches 2.
                Assert.Equal(2, new PgSqlCommand("UPDATE note SET body = upper(body) WHERE body LIKE 'it%'", connection).ExecuteNonQuery());
                // Here at is bound as a string and the SQL cast turns it into a timestamp;
                // count(*) is bigint, hence 2L.
                PgSqlCommand select = new PgSqlCommand("SELECT count(*) FROM note WHERE body = :b AND at = :at::timestamp", connection);
                select.Parameters.AddWithValue("b", "IT'S \"QUOTED\"");
                select.Parameters.AddWithValue("at", "2024-02-29 13:14:15");
                Assert.Equal(2L, select.ExecuteScalar());
            }
        }

        [Fact]
        public void ReadsTypedValuesAndNull()
        {
            // Twenty-three columns, read back by index 0 to 22 in this order.
            string sql = "SELECT 32767::int2, 2147483647, 9007199254740993::int8, 12345.678::numeric, 1.5::float8, 'text', '\\xdeadbeef'::bytea, " +
                "'2024-02-29'::date, '13:14:15.5'::time, '2024-02-29 13:14:15.25'::timestamp, '2024-02-29 13:14:15+02'::timestamptz, " +
                "'1 year 2 mons 3 days 04:05:06'::interval, ARRAY[1,2,3], '{{a,\"b c\"},{NULL,d}}'::text[], '192.168.1.0/24'::inet, " +
                "'08:00:2b:01:02:03'::macaddr, '(1.5,2)'::point, '((0,0),(1,1))'::lseg, '<(1,2),3>'::circle, '[1,5)'::int4range, NULL::text, true, '(1,2),(5,6)'::box";
            using (PgSqlConnection connection = db.Open())
            {
                using (PgSqlDataReader reader = new PgSqlCommand(sql, connection).ExecuteReader())
                {
                    Assert.True(reader.Read());
                    // int2 comes back boxed as short, so the expected value must be a short too.
                    Assert.Equal((short)32767, reader.GetValue(0));
                    Assert.Equal(2147483647, reader.GetInt32(1));
                    // This value is 2^53 + 1, which a double cannot hold exactly, so it checks
                    // int8 arrives as a true long.
                    Assert.Equal(9007199254740993L, reader.GetInt64(2));
                    Assert.Equal(12345.678m, reader.GetDecimal(3));
                    Assert.Equal(1.5, reader.GetDouble(4));
                    Assert.Equal("text", reader.GetString(5));
                    Assert.Equal(new byte[] { 0xde, 0xad, 0xbe, 0xef }, (byte[])reader.GetValue(6));
                    Assert.Equal(new DateTime(2024, 2, 29), reader.GetDateTime(7));
                    // The ".5" second becomes 500 milliseconds.
                    Assert.Equal(new TimeSpan(0, 13, 14, 15, 500), reader.GetPgSqlTime(8).Value);
                    Assert.Equal(new DateTime(2024, 2, 29, 13, 14, 15, 250), reader.GetDateTime(9));
                    // A timestamptz with +02 is returned in UTC: 13:14:15+02 reads as 11:14:15
                    // with a zero offset.
                    Assert.Equal(new DateTimeOffset(2024, 2, 29, 11, 14, 15, TimeSpan.Zero), reader.GetDateTimeOffset(10));
                    PgSqlInterval interval = reader.GetPgSqlInterval(11);
                    // 1 year 2 mons folds into 14 months; days and time stay apart.
                    Assert.Equal(new[] { 14, 3 }, new[] { interval.Months, interval.Days });
                    Assert.Equal(new TimeSpan(4, 5, 6), interval.Time);
                    Assert.Equal(new[] { 1, 2, 3 }, (int[])reader.GetValue(12));
                    Array texts = reader.GetPgSqlArray(13).Value;
                    // A 2 by 2 text array: the quoted "b c" sits at [0,1] and the NULL at [1,0].
                    Assert.Equal(new[] { 2, 2 }, new[] { texts.GetLength(0), texts.GetLength(1) });
                    Assert.Equal("b c", texts.GetValue(0, 1));
                    Assert.Null(texts.GetValue(1, 0));
                    Assert.Equal("192.168.1.0/24", reader.GetPgSqlInet(14).ToString());
                    Assert.Equal("08:00:2b:01:02:03", reader.GetPgSqlMacAddr(15).ToString());
                    Assert.Equal(1.5, reader.GetPgSqlPoint(16).X);
                    Assert.Equal(1, reader.GetPgSqlLSeg(17).EndPoint.X);
                    Assert.Equal(3, reader.GetPgSqlCircle(18).Radius);
                    PgSqlIntRange range = reader.GetPgSqlIntRange(19);
                    // '[1,5)' is half-open: 4 is inside, 5 is not.
                    Assert.True(range.ContainsElement(4) && !range.ContainsElement(5));
                    Assert.True(reader.IsDBNull(20));
                    Assert.True(reader.GetBoolean(21));
                    PgSqlBox box = reader.GetPgSqlBox(22);
                    // The box reads as lower-left (1,2) and upper-right (5,6).
                    Assert.Equal(new[] { 1.0, 2.0, 5.0, 6.0 }, new[] { box.LowerLeft.X, box.LowerLeft.Y, box.UpperRight.X, box.UpperRight.Y });
                    Assert.False(reader.Read());
                }
                // CloseConnection makes Close on the reader close the connection too, which the
                // State check proves; the outer using then disposes a closed connection.
                PgSqlDataReader all = new PgSqlCommand("SELECT 1", connection).ExecuteReader(CommandBehavior.CloseConnection);
                while (all.Read())
                {
                }
                all.Close();
                Assert.Equal(ConnectionState.Closed, connection.State);
            }
        }

        [Fact]
        public void ReadsNullElementsOfANumberArray()
        {
            using (PgSqlConnection connection = db.Open())
            using (PgSqlDataReader reader = new PgSqlCommand("SELECT '{1,NULL,-3}'::int[]", connection).ExecuteReader())
            {
                Assert.True(reader.Read());
                // An int array with a NULL element comes back as int?[], unlike the int[] of the
                // array without NULLs.
                Assert.Equal(new int?[] { 1, null, -3 }, (int?[])reader.GetValue(0));
                Assert.Null(reader.GetPgSqlArray(0).Value.GetValue(1));
            }
        }

        [Fact]
        public void CommitsAndRollsBack()
        {
            using (PgSqlConnection connection = db.Open())
            {
                new PgSqlCommand("CREATE TABLE tx (v int)", connection).ExecuteNonQuery();
                PgSqlTransaction kept = connection.BeginTransaction();
                new PgSqlCommand("INSERT INTO tx VALUES (1)", connection).ExecuteNonQuery();
                kept.Commit();
                PgSqlTransaction dropped = connection.BeginTransaction();
                new PgSqlCommand("INSERT INTO tx VALUES (2)", connection).ExecuteNonQuery();
                dropped.Rollback();
                // Only the committed 1 remains; the rolled-back 2 is gone.
                Assert.Equal(1L, new PgSqlCommand("SELECT sum(v) FROM tx", connection).ExecuteScalar());
#pragma warning disable 618
                connection.AutoCommit = false;
                // With AutoCommit off this insert stays uncommitted, so the second session still
                // sees 1; switching it back on commits it, and the sum becomes 1 + 4 = 5.
                new PgSqlCommand("INSERT INTO tx VALUES (4)", connection).ExecuteNonQuery();
                using (PgSqlConnection other = db.Open())
                {
                    Assert.Equal(1L, new PgSqlCommand("SELECT sum(v) FROM tx", other).ExecuteScalar());
                    connection.AutoCommit = true;
                    Assert.Equal(5L, new PgSqlCommand("SELECT sum(v) FROM tx", other).ExecuteScalar());
                }
#pragma warning restore 618
            }
        }

        [Fact]
        public void FailingStatementRaisesSqlStateAndConnectionGoesOn()
        {
            using (PgSqlConnection connection = db.Open())
            {
                // 42P01 is undefined_table, raised when the reader is opened.
                Assert.Equal("42P01", Assert.Throws<PgSqlException>(() => new PgSqlCommand("SELECT * FROM missing", connection).ExecuteReader()).ErrorCode);
                PgSqlCommand bound = new PgSqlCommand("SELECT 1 / :zero", connection);
                bound.Parameters.AddWithValue("zero", 0);
                // 22012 is division_by_zero; the bound 0 is only divided at execution.
                Assert.Equal("22012", Assert.Throws<PgSqlException>(() => bound.ExecuteScalar()).ErrorCode);
                // After both failures the same connection still answers queries.
                Assert.Equal(2L, new PgSqlCommand("SELECT count(*) FROM item", connection).ExecuteScalar());
            }
        }

        [Fact]
        public void DataTableFillsAndSavesAnEditedRow()
        {
            using (PgSqlConnection connection = db.Open())
            {
                PgSqlDataTable table = new PgSqlDataTable("SELECT id, name, price FROM item ORDER BY id", connection);
                // Fill reads both rows and sets PrimaryKey from item's id key; Update then writes
                // back just the one modified row.
                table.Fill();
                Assert.Equal(2, table.Rows.Count);
                Assert.Equal("id", table.PrimaryKey[0].ColumnName);
                table.Rows[1]["name"] = "deux";
                table.Rows[1]["price"] = 2.25m;
                Assert.Equal(1, table.Update());
                PgSqlCommand check = new PgSqlCommand("SELECT name || ' ' || price FROM item WHERE id = 2", connection);
                // price is numeric(10,2), so 2.25 prints with two decimals.
                Assert.Equal("deux 2.25", check.ExecuteScalar());
            }
        }

        [Fact]
        public void DataTableReadsOnePageThroughTheShellInterfaces()
        {
            using (PgSqlConnection connection = db.Open())
            {
                IDbCommandExtension command = new PgSqlCommand("SELECT id, name FROM item ORDER BY id");
                command.Connection = connection;
                IDbDataTable table = new PgSqlDataTable();
                table.SelectCommand = command;
                table.QueryRecordCount = true;
                // In id order FillPage(1, 1) yields only the second row, id 2, while
                // QueryRecordCount makes RecordCount report both rows.
                table.FillPage(1, 1);
                Assert.Equal(2, table.RecordCount);
                DataRow row = Assert.Single(((DataTable)table).Rows.Cast<DataRow>());
                Assert.Equal(2, row["id"]);
            }
        }

        [Fact]
        public void NotifyReachesDependencyListener()
        {
            using (PgSqlConnection connection = db.Open())
            {
                PgSqlDependency dependency = new PgSqlDependency();
                dependency.AddCommandDependency(new PgSqlCommand("SELECT id, name FROM item", connection));
                PgSqlTableChangeEventArgs change = null;
                ManualResetEvent changed = new ManualResetEvent(false);
                // Two handlers are added so the check shows that each one, not just the first,
                // gets the change.
                dependency.OnChange += (sender, e) => { change = e; changed.Set(); };
                ManualResetEvent second = new ManualResetEvent(false);
                dependency.OnChange += (sender, e) => second.Set();
                dependency.Start(connection);
                try
                {
                    // The channel name carries the table after "table_changed_", and the payload
                    // becomes Info.
                    new PgSqlCommand("NOTIFY \"table_changed_public.item\", 'row 2'", connection).ExecuteNonQuery();
                    // Each wait gives up after ten seconds, so a lost notification fails the test
                    // instead of hanging it.
                    Assert.True(changed.WaitOne(10000) && second.WaitOne(10000));
                    Assert.Equal("public.item", change.TableName);
                    Assert.Equal("row 2", change.Info);
                    Assert.True(dependency.HasChanges);
                }
                finally
                {
                    // Stop runs in finally so the listener ends even when an assertion fails.
                    dependency.Stop();
                }
                // An alerter whose LISTEN fails leaves the connection's other alerters listening.
                PgSqlAlerter alerter = new PgSqlAlerter(connection, "sytator_alert");
                ManualResetEvent alerted = new ManualResetEvent(false);
                alerter.Alert += (sender, e) => alerted.Set();
                alerter.Start();
                Assert.ThrowsAny<Exception>(() => new PgSqlAlerter(connection, " ").Start());
                // Sent on the same connection after the failed Start.
                new PgSqlCommand("NOTIFY sytator_alert", connection).ExecuteNonQuery();
                Assert.True(alerted.WaitOne(10000));
            }
        }

        /// <summary>
        /// Only statements that return rows are classed RowResult (a single one is counted first,
        /// SELECT count(*) FROM (...)); DML and session statements run as they are.
        /// </summary>
        [Fact]
        public void ScriptClassesDmlAndSessionStatementsApartFromQueries()
        {
            var script = new PgSqlScript("insert into t values (1); update t set a = 2; delete from t;\n" +
                "select 1; with x as (select 1) select * from x; set search_path = public; create table u (a int)", null);
            // One entry per statement in script order: insert, update and delete are Volatile, the
            // plain and WITH selects RowResult, SET Volatile and CREATE TABLE Alter.
            Assert.Equal(new[] { "Volatile", "Volatile", "Volatile", "RowResult", "RowResult", "Volatile", "Alter" },
                script.Statements.Cast<ISqlStatement>().Select(statement => statement.StatementType.ToString()));
        }
    }
}
