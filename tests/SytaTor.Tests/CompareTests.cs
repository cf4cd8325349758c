using System.Linq;
using ComparisonServices;
using Devart.Data.PostgreSql;
using Devart.Shell;
using Devart.SytaTor;
using Constants = Devart.SytaTor.Constants;
using Devart.SytaTor.Compare;
using Devart.SytaTor.Compare.PostgreSql;
using Devart.SytaTor.Compare.Wizards;
using Xunit;

namespace SytaTor.Tests
{
    [Collection("ServiceManager")]
    public class CompareTests : IClassFixture<ProviderDatabase>
    {
        private readonly ProviderDatabase source;

        public CompareTests(ProviderDatabase source) => this.source = source;

        /// <summary>
        /// The provider's container as the start fills it: the models, the repository, the
        /// language service (its name converter), the DML and DDL generators and the compare parts.
        /// </summary>
        private static IIocContainer Container() => ServiceManager.GetContainer(Constants.PgSqlProviderId)[typeof(PgSqlComparisonService).GUID];

        private IDataComparison Compare(IIocContainer container, ProviderDatabase target) => Compare(container, source, target, null);

        private static IDataComparison Compare(IIocContainer container, ProviderDatabase source, ProviderDatabase target, IOptionGroup options)
        {
            IDataComparison comparison = container.Resolve<IComparisonService>().CreateDataComparison();
            comparison.SourceProvider = new PgSqlDatabaseMetadataProvider(source.Name, RunningShell.Connect(source));
            comparison.TargetProvider = new PgSqlDatabaseMetadataProvider(target.Name, RunningShell.Connect(target));
            ((DataComparison)comparison).Options = options;
            comparison.Compare();
            return comparison;
        }

        /// <summary>
        /// Runs the test in the shell on two new databases, a source and a target, each with a
        /// connection open to it.
        /// </summary>
        private static void OnTwoNewDatabases(System.Action<ProviderDatabase, PgSqlConnection, ProviderDatabase, PgSqlConnection> test)
        {
            using (var source = new ProviderDatabase())
            using (var target = new ProviderDatabase())
            using (PgSqlConnection sourceConnection = source.Open())
            using (PgSqlConnection targetConnection = target.Open())
                RunningShell.Run(() => test(source, sourceConnection, target, targetConnection));
        }

        private static long[] Counts(IDataComparison comparison, string table)
        {
            DataComparisonObject compared = comparison.Result.ComparisonObjects.Single(o => o.Source.Name == table);
            return new[] { compared.OnlyInSource, compared.OnlyInTarget, compared.Different, compared.Equal };
        }

        /// <summary>
        /// Compares with the options, checks the table's counts, synchronizes on the target (with
        /// the synchronization options given, to the database) and gives the table's counts of a
        /// comparison without options.
        /// </summary>
        private static long[] Synchronize(ProviderDatabase source, ProviderDatabase target, IOptionGroup options, string table, long[] counts, PgSqlDataSynchronizationOptionGroup syncOptions = null)
        {
            IIocContainer container = Container();
            var sync = (DataSynchronization)container.Resolve<DataSynchronization>();
            sync.Comparison = (DataComparison)Compare(container, source, target, options);
            Assert.Equal(counts, Counts(sync.Comparison, table));
            sync.Options = syncOptions ?? new PgSqlDataSynchronizationOptionGroup();
            sync.Options.SetValue("SynchronizeType", DataSynchronizationOptionGroup.SynchronizeToDatabase);
            sync.Synchronize();
            return Counts(Compare(container, source, target, null), table);
        }

        /// <summary>
        /// Columns of the types the provider reads as its own values or as large values (dates,
        /// times, intervals, json, arrays, bit strings, points) compare row by row, and a
        /// synchronization run on the target writes them so that the target equals the source, also
        /// a row whose key is null.
        /// </summary>
        [Fact]
        public void ComparesAndSynchronizesColumnsOfEveryType()
        {
            const string table = "CREATE TABLE typed (id int PRIMARY KEY, d date, ts timestamp, tz timestamptz, iv interval, tm time, j json, jb jsonb, " +
                "a int[], ta text[], ba bytea[], b bit(4), u uuid, pt point, e numeric, f numeric(3,3)); INSERT INTO typed VALUES ";
            const string row = "'2024-01-02', '2024-01-02 03:04:05.5', '2024-01-02 03:04:05+02', '1 day 2 hours', '10:11:12', '{\"a\": 1}', '{\"b\": [2]}', " +
                "'{1,2}', '{\"x y\",z}', '{\"\\\\x0102\"}', B'1010', 'a0eebc99-9c0b-4ef8-bb6d-6bb9bd380a11', '(1,2)', 1.5, 0.125";
            OnTwoNewDatabases((typedSource, sourceConnection, target, targetConnection) =>
            {
                new PgSqlCommand(table + "(1, " + row + "), (2, " + row + ")", sourceConnection).ExecuteNonQuery();
                new PgSqlCommand(table + "(1, '2020-02-29', '2020-02-29 00:00', '2020-02-29 00:00+00', '3 months', '00:00', '[]', '[3]', '{}', '{q}', '{}', B'0001', " +
                    "'a0eebc99-9c0b-4ef8-bb6d-6bb9bd380a12', '(3,4)', 2, 0.5), (2, " + row + ")", targetConnection).ExecuteNonQuery();
                Assert.Equal(new long[] { 0, 0, 0, 2 }, Synchronize(typedSource, target, null, "typed", new long[] { 0, 0, 1, 1 }));
                const string keyed = "CREATE TABLE keyed (k int UNIQUE, v text); INSERT INTO keyed VALUES ";
                new PgSqlCommand(keyed + "(1, NULL), (NULL, 'b')", sourceConnection).ExecuteNonQuery();
                new PgSqlCommand(keyed + "(1, 'a'), (NULL, 'c')", targetConnection).ExecuteNonQuery();
                Assert.Equal(new long[] { 0, 0, 0, 2 }, Synchronize(typedSource, target, null, "keyed", new long[] { 0, 0, 2, 0 }));
            });
        }

        /// <summary>
        /// Text with non-ASCII characters that differs only in its last characters is different.
        /// </summary>
        [Fact]
        public void ComparesNonAsciiTextToItsLastCharacters()
        {
            OnTwoNewDatabases((textSource, sourceConnection, target, targetConnection) =>
            {
                new PgSqlCommand("UPDATE item SET name = 'Ünïcödé end' WHERE id = 1", sourceConnection).ExecuteNonQuery();
                new PgSqlCommand("UPDATE item SET name = 'Ünïcödé xyz' WHERE id = 1", targetConnection).ExecuteNonQuery();
                Assert.Equal(new long[] { 0, 0, 1, 1 }, Counts(Compare(Container(), textSource, target, null), "item"));
            });
        }

        /// <summary>
        /// Values that differ only after the digits rounded to, only in trailing spaces, or only in
        /// a serial column that is not the key are equal when the comparison options say so.
        /// </summary>
        [Fact]
        public void ComparisonOptionsRoundTrimAndIgnoreSerialColumns()
        {
            const string table = "CREATE TABLE opt (id int PRIMARY KEY, n numeric(12,5), r real, t text, v varchar(10), s serial); INSERT INTO opt VALUES ";
            OnTwoNewDatabases((optionsSource, sourceConnection, target, targetConnection) =>
            {
                new PgSqlCommand(table + "(1, 10.12341, 1.12341, 'a', 'a', 1), (2, 1, 1, 'b', 'b', 2), (3, 1, 1, 'c', 'c', 3)", sourceConnection).ExecuteNonQuery();
                new PgSqlCommand(table + "(1, 10.12344, 1.12344, 'a', 'a', 1), (2, 1, 1, 'b  ', 'b ', 2), (3, 1, 1, 'c', 'c', 33)", targetConnection).ExecuteNonQuery();
                IIocContainer container = Container();
                Assert.Equal(new long[] { 0, 0, 3, 0 }, Counts(Compare(container, optionsSource, target, new PgSqlDataComparisonOptionGroup()), "opt"));
                var options = new PgSqlDataComparisonOptionGroup { RoundFloatTypes = true, RoundFloatTypesUpTo = 3, IgnoreTrailingSpaces = true, IgnoreSerialColumns = true };
                Assert.Equal(new long[] { 0, 0, 0, 3 }, Counts(Compare(container, optionsSource, target, options), "opt"));
            });
        }

        /// <summary>
        /// A side whose connection is to another database of the server (as a saved connection
        /// is) is described and compared in the database the side names.
        /// </summary>
        [Fact]
        public void DescribesTheDatabaseTheSideNames()
        {
            using (var target = new ProviderDatabase())
                RunningShell.Run(() =>
                {
                    IDataComparison comparison = Container().Resolve<IComparisonService>().CreateDataComparison();
                    comparison.SourceProvider = new PgSqlDatabaseMetadataProvider(source.Name, RunningShell.Connect(ProviderDatabase.Server("postgres")));
                    comparison.TargetProvider = new PgSqlDatabaseMetadataProvider(target.Name, RunningShell.Connect(target));
                    comparison.Compare();
                    Assert.Equal(new long[] { 0, 0, 0, 2 }, Counts(comparison, "item"));
                });
        }

        /// <summary>
        /// Two databases whose item tables differ, compared through the PostgreSQL comparison
        /// service of the provider's container, over the connections made by the connection
        /// service in the running shell.
        /// </summary>
        [Fact]
        public void CountsRowsOnlyInSourceOnlyInTargetDifferentAndEqual()
        {
            using (var target = new ProviderDatabase())
            using (PgSqlConnection sourceConnection = source.Open())
            using (PgSqlConnection targetConnection = target.Open())
                RunningShell.Run(() =>
                {
                    new PgSqlCommand("INSERT INTO item VALUES (4, 'four', 4, NULL)", sourceConnection).ExecuteNonQuery();
                    new PgSqlCommand("INSERT INTO item VALUES (3, 'three', 3, NULL); UPDATE item SET data = '\\x0103' WHERE id = 1", targetConnection).ExecuteNonQuery();

                    DataComparisonObject item = Compare(Container(), target).Result.ComparisonObjects.Single();
                    new PgSqlCommand("DELETE FROM item WHERE id = 4", sourceConnection).ExecuteNonQuery();
                    Assert.Equal("item", item.Source.Name);
                    Assert.Equal(new long[] { 1, 1, 1, 1 }, new[] { item.OnlyInSource, item.OnlyInTarget, item.Different, item.Equal });
                });
        }

        /// <summary>
        /// One connection serves both sides of a comparison of two of its server's databases; the
        /// same database on both sides is refused.
        /// </summary>
        [Fact]
        public void OneConnectionComparesTwoOfItsDatabasesButNotOneWithItself()
        {
            using (var target = new ProviderDatabase())
                RunningShell.Run(() =>
                {
                    IDataConnectionSupport connection = RunningShell.Connect(source);
                    IDataComparison comparison = Container().Resolve<IComparisonService>().CreateDataComparison();
                    comparison.SourceProvider = new PgSqlDatabaseMetadataProvider(source.Name, connection);
                    comparison.TargetProvider = new PgSqlDatabaseMetadataProvider(target.Name, connection);
                    comparison.Compare();
                    Assert.Equal(2, comparison.Result.ComparisonObjects.Single().Equal);
                    comparison.TargetProvider = new PgSqlDatabaseMetadataProvider(source.Name, connection);
                    Assert.Throws<Devart.Shell.MessageException>(() => comparison.Compare());
                });
        }

        /// <summary>
        /// The synchronization run on the target deletes, updates and inserts its rows so that
        /// a new comparison finds every row equal.
        /// </summary>
        [Fact]
        public void SynchronizationMakesTheTargetMatchTheSource()
        {
            using (var target = new ProviderDatabase())
            using (PgSqlConnection sourceConnection = source.Open())
            using (PgSqlConnection targetConnection = target.Open())
                RunningShell.Run(() =>
                {
                    new PgSqlCommand("INSERT INTO item VALUES (3, 'three', 3, NULL); UPDATE item SET name = 'it''s', price = 2.25, data = '\\x0103' WHERE id = 1; DELETE FROM item WHERE id = 2", targetConnection).ExecuteNonQuery();
                    IIocContainer container = Container();
                    var sync = (DataSynchronization)container.Resolve<DataSynchronization>();
                    sync.Comparison = (DataComparison)Compare(container, target);
                    sync.Options = new PgSqlDataSynchronizationOptionGroup { SynchronizeType = DataSynchronizationOptionGroup.SynchronizeToEditor };
                    sync.Synchronize();
                    Assert.Contains("DELETE FROM public.item WHERE id = 3;", sync.ScriptText);
                    sync.Options.SetValue("SynchronizeType", DataSynchronizationOptionGroup.SynchronizeToDatabase);
                    sync.Synchronize();

                    DataComparisonObject item = Compare(container, target).Result.ComparisonObjects.Single();
                    Assert.Equal(new long[] { 0, 0, 0, 2 }, new[] { item.OnlyInSource, item.OnlyInTarget, item.Different, item.Equal });
                });
        }

        /// <summary>
        /// A synchronization after a comparison that rounds and ignores trailing spaces writes the
        /// source's stored values, not the rounded or trimmed ones it compared.
        /// </summary>
        [Fact]
        public void SynchronizationAfterRoundingAndTrimmingWritesTheStoredValues()
        {
            OnTwoNewDatabases((paddedSource, sourceConnection, target, targetConnection) =>
            {
                new PgSqlCommand("UPDATE item SET name = 'Pad  ', price = 12.01 WHERE id = 1; INSERT INTO item VALUES (3, 'three ', 3.33, NULL)", sourceConnection).ExecuteNonQuery();
                new PgSqlCommand("UPDATE item SET price = 12.01 WHERE id = 1", targetConnection).ExecuteNonQuery();
                var options = new PgSqlDataComparisonOptionGroup { RoundFloatTypes = true, RoundFloatTypesUpTo = 1, IgnoreTrailingSpaces = true };
                Assert.Equal(new long[] { 0, 0, 0, 3 }, Synchronize(paddedSource, target, options, "item", new long[] { 1, 0, 1, 1 }));
            });
        }

        /// <summary>
        /// Timestamps with time zone compare by their instants when the two sides' sessions are in
        /// different time zones: the same instants are equal, a different one is synchronized.
        /// </summary>
        [Fact]
        public void TimestampsWithTimeZoneCompareByInstantAcrossSessionTimeZones()
        {
            const string table = "CREATE TABLE orders (id int PRIMARY KEY, placed timestamptz); INSERT INTO orders VALUES (1, '2024-01-02 03:04:05+00'), ";
            OnTwoNewDatabases((utcSource, sourceConnection, target, targetConnection) =>
            {
                new PgSqlCommand($"ALTER DATABASE {utcSource.Name} SET timezone = 'UTC'; ALTER DATABASE {target.Name} SET timezone = 'Asia/Kolkata'", sourceConnection).ExecuteNonQuery();
                new PgSqlCommand(table + "(2, '2024-06-30 23:59:59.5+02')", sourceConnection).ExecuteNonQuery();
                new PgSqlCommand(table + "(2, '2024-06-30 23:59:59.5+00')", targetConnection).ExecuteNonQuery();
                Assert.Equal(new long[] { 0, 0, 0, 2 }, Synchronize(utcSource, target, null, "orders", new long[] { 0, 0, 1, 1 }));
            });
        }
    
        /// <summary>
        /// With the options to drop keys, foreign keys and rules, the script drops the target's
        /// foreign key, rule and index (not the primary key rows are found by) before the data
        /// changes and recreates them after (PgSqlDatabaseSynchronizationHelper, the rule strategy).
        /// </summary>
        [Fact]
        public void SynchronizationScriptDropsAndRecreatesForeignKeysRulesAndIndexes()
        {
            using (var target = new ProviderDatabase())
            using (PgSqlConnection sourceConnection = source.Open())
            using (PgSqlConnection targetConnection = target.Open())
                RunningShell.Run(() =>
                {
                    const string ddl = "CREATE TABLE line (id int PRIMARY KEY, item_id int REFERENCES item(id)); CREATE INDEX line_item ON line(item_id); " +
                        "CREATE RULE line_keep AS ON DELETE TO line WHERE old.id < 0 DO INSTEAD NOTHING; ";
                    new PgSqlCommand(ddl + "INSERT INTO line VALUES (1, 1)", sourceConnection).ExecuteNonQuery();
                    new PgSqlCommand(ddl, targetConnection).ExecuteNonQuery();
                    IIocContainer container = Container();
                    var sync = (DataSynchronization)container.Resolve<DataSynchronization>();
                    sync.Comparison = (DataComparison)Compare(container, target);
                    sync.Options = new PgSqlDataSynchronizationOptionGroup { SynchronizeType = DataSynchronizationOptionGroup.SynchronizeToEditor, DropKeys = true, DisableForeignKeys = true, DisableRules = true };
                    sync.Synchronize();
                    string script = sync.ScriptText;
                    int insert = script.IndexOf("INSERT INTO public.line");
                    foreach (string drop in new[] { "DROP CONSTRAINT line_item_id_fkey", "DROP INDEX public.line_item", "DROP RULE line_keep ON public.line" })
                        Assert.InRange(script.IndexOf(drop), 0, insert);
                    foreach (string create in new[] { "ADD CONSTRAINT line_item_id_fkey FOREIGN KEY (item_id) REFERENCES public.item(id)", "CREATE INDEX line_item", "CREATE RULE line_keep" })
                        Assert.True(script.IndexOf(create) > insert, create);
                    Assert.DoesNotContain("line_pkey", script);
                });
        }

        /// <summary>
        /// A synchronization that drops the target's check constraints and keys adds them back
        /// under their own names, and one that disables its triggers leaves each as it was.
        /// </summary>
        [Fact]
        public void SynchronizationAddsDroppedConstraintsBackUnderTheirNames()
        {
            OnTwoNewDatabases((constrainedSource, sourceConnection, target, targetConnection) =>
            {
                const string ddl = "CREATE TABLE t (id int PRIMARY KEY, note text, v int, CONSTRAINT note_uq UNIQUE (note), CONSTRAINT v_chk CHECK (v >= 0)); " +
                    "CREATE FUNCTION keep() RETURNS trigger LANGUAGE plpgsql AS 'BEGIN RETURN NEW; END'; CREATE TRIGGER on_insert BEFORE INSERT ON t FOR EACH ROW EXECUTE FUNCTION keep(); " +
                    "CREATE TRIGGER on_update BEFORE UPDATE ON t FOR EACH ROW EXECUTE FUNCTION keep(); ALTER TABLE t DISABLE TRIGGER on_update; INSERT INTO t VALUES (1, 'a', ";
                new PgSqlCommand(ddl + "1)", sourceConnection).ExecuteNonQuery();
                new PgSqlCommand(ddl + "2)", targetConnection).ExecuteNonQuery();
                var dropping = new PgSqlDataSynchronizationOptionGroup { DropCheckConstraints = true, DropKeys = true, DisableDmlTriggers = true };
                Assert.Equal(new long[] { 0, 0, 0, 1 }, Synchronize(constrainedSource, target, null, "t", new long[] { 0, 0, 1, 0 }, dropping));
                Assert.Equal("note_uq t_pkey v_chk", new PgSqlCommand("SELECT string_agg(conname, ' ' ORDER BY conname) FROM pg_constraint WHERE conrelid = 't'::regclass", targetConnection).ExecuteScalar());
                Assert.Equal("on_insert O on_update D", new PgSqlCommand("SELECT string_agg(tgname || ' ' || tgenabled::text, ' ' ORDER BY tgname) FROM pg_trigger WHERE tgrelid = 't'::regclass AND NOT tgisinternal", targetConnection).ExecuteScalar());
            });
        }

        /// <summary>
        /// A comparison document saved to a .dcomp file (without the password) opens through the
        /// document factory with its sides, options, schema mapping and the tables left out,
        /// connected through the saved connections (the connection service finds the sides'
        /// connections), and compares again.
        /// </summary>
        [Fact]
        public void ComparisonDocumentSavesToDcompAndOpensWithItsComparison()
        {
            using (var target = new ProviderDatabase())
            using (PgSqlConnection sourceConnection = source.Open())
            using (PgSqlConnection targetConnection = target.Open())
                RunningShell.Run(() =>
                {
                    new PgSqlCommand("CREATE SCHEMA copy; CREATE TABLE copy.item AS SELECT * FROM item; ALTER TABLE copy.item ADD PRIMARY KEY (id); " +
                        "INSERT INTO copy.item VALUES (3, 'three', 3, NULL); CREATE TABLE copy.extra (id int PRIMARY KEY)", targetConnection).ExecuteNonQuery();
                    new PgSqlCommand("CREATE TABLE IF NOT EXISTS extra (id int PRIMARY KEY)", sourceConnection).ExecuteNonQuery();
                    IIocContainer container = Container();
                    var comparison = (PgSqlDataComparison)Compare(container, target);
                    ((PgSqlSchemaMapping)comparison.SchemaMapping).MapSchema("public", "copy");
                    comparison.Map();
                    comparison.Exclude(comparison.Result.ComparisonObjects.Single(o => o.Source.Name == "extra"), true);
                    comparison.Options = new PgSqlDataComparisonOptionGroup { RoundFloatTypesUpTo = 3 };
                    string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), target.Name + ".dcomp"), view = null;
                    new ComparisonDocument<DataComparisonObject, DataComparisonOptionGroup, DataSynchronizationOptionGroup>(comparison, Constants.PgSqlProviderId).Save(file, 0, false);
                    Assert.DoesNotContain("Password", System.IO.File.ReadAllText(file));

                    var opened = (ComparisonDocument<DataComparisonObject, DataComparisonOptionGroup, DataSynchronizationOptionGroup>)new DocumentFactory(Constants.PgSqlProviderId).CreateDocument(file, ref view, false, null, null);
                    System.IO.File.Delete(file);
                    opened.Compare();
                    Assert.Equal(new[] { source.Name, target.Name }, new[] { ((DatabaseMetadataProvider)opened.Comparison.SourceProvider).SchemaName, ((DatabaseMetadataProvider)opened.Comparison.TargetProvider).SchemaName });
                    Assert.Equal(3, opened.Comparison.Options.GetValue("RoundFloatTypesUpTo"));
                    DataComparisonObject item = opened.Comparison.Result.ComparisonObjects.Single();
                    Assert.Equal("copy", item.Target.Owner);
                    Assert.Equal(new long[] { 0, 1, 0, 2 }, new[] { item.OnlyInSource, item.OnlyInTarget, item.Different, item.Equal });
                });
        }

        /// <summary>
        /// The program's command line, run as built: its help names the PostgreSQL switches and
        /// gives the samples; a bad switch, or a bad port of a side, among switches naming two
        /// throwaway databases gives its error and exit code 1.
        /// </summary>
        [Fact]
        public void CommandLineGivesHelpAndTheErrorsOfBadSwitches()
        {
            string exe = ProgramsTests.Built("SytaTor", "SytaTor.exe");
            int code;
            string help = ProgramsTests.Run(exe, "/datacompare /?", out code);
            Assert.Equal(0, code);
            foreach (string text in new[] { "port:<port>", "/tran ", "/noddl ", "/miserial ", "/norules ", "/bulk ", "Samples:" })
                Assert.Contains(text, help);
            Assert.DoesNotContain("/itime ", help);

            using (var target = new ProviderDatabase())
            {
                string sides = $"/source host:127.0.0.1 user:sytator database:{source.Name} /target host:127.0.0.1 user:sytator database:{target.Name}";
                Assert.Equal("Invalid argument: /itime", ProgramsTests.Run(exe, "/datacompare " + sides + " /itime", out code).Trim());
                Assert.Equal(1, code);
                Assert.Equal("Invalid parameter \"port\" of /target (/datacompare).", ProgramsTests.Run(exe, "/datacompare " + sides + " port:none", out code).Trim());
                Assert.Equal(1, code);
            }
        }

        private static ComparisonDocument<DataComparisonObject, DataComparisonOptionGroup, DataSynchronizationOptionGroup> OpenDocument(IDataComparison comparison)
        {
            var document = new ComparisonDocument<DataComparisonObject, DataComparisonOptionGroup, DataSynchronizationOptionGroup>((DataComparison)comparison, Constants.PgSqlProviderId);
            ServiceManager.UIShell.OpenDocument(document, ComparisonDocument<DataComparisonObject, DataComparisonOptionGroup, DataSynchronizationOptionGroup>.ComparisonView);
            return document;
        }

        /// <summary>
        /// Generate Comparison Report of the active comparison document (group DocumentCompare) is
        /// enabled, and the report wizard writes the HTML, XLS and CSV reports through the renderers
        /// the provider registers for those formats, each with the table's counts.
        /// </summary>
        [Fact]
        public void ReportCommandWritesHtmlXlsAndCsvWithTheCounts()
        {
            using (var target = new ProviderDatabase())
            using (PgSqlConnection targetConnection = target.Open())
                RunningShell.Run(() =>
                {
                    new PgSqlCommand("INSERT INTO item VALUES (3, 'three', 3, NULL)", targetConnection).ExecuteNonQuery();
                    var document = OpenDocument(Compare(Container(), target));
                    ICommand report = ServiceManager.Commands.FindCommand("GenerateComparisonReport", CompareUI.DocumentCommandGroup);
                    ServiceManager.Commands.UpdateCommand(report, null);
                    Assert.True(report.Enabled);

                    var wizard = Container().Resolve<ComparisonReportWizard>();
                    string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), target.Name);
                    var expected = new[] { ("html", "<tr><td>public.item</td><td>0</td><td>1</td><td>0</td><td>2</td></tr>"), ("csv", "\"public.item\",\"0\",\"1\",\"0\",\"2\""),
                        ("xls", "<p2:Data p2:Type=\"String\">public.item</p2:Data>") };
                    foreach (var (format, row) in expected)
                    {
                        wizard.Write(file + "." + format, format, document.CreateReportRenderer);
                        string text = System.IO.File.ReadAllText(wizard.FileName);
                        System.IO.File.Delete(wizard.FileName);
                        Assert.Contains(row, text);
                    }
                });
        }

        /// <summary>
        /// The filter commands of the active comparison document show the tables of their kind:
        /// Different the table with differences, Equal the identical one, Unselected the one
        /// excluded from synchronization (Exclude Selected), All both.
        /// </summary>
        [Fact]
        public void FilterCommandsShowTheTablesOfTheirKind()
        {
            using (var target = new ProviderDatabase())
            using (PgSqlConnection sourceConnection = source.Open())
            using (PgSqlConnection targetConnection = target.Open())
                RunningShell.Run(() =>
                {
                    const string same = "CREATE TABLE same (id int PRIMARY KEY); INSERT INTO same VALUES (1);";
                    new PgSqlCommand(same, sourceConnection).ExecuteNonQuery();
                    new PgSqlCommand(same + "DELETE FROM item WHERE id = 2", targetConnection).ExecuteNonQuery();
                    ComparisonDocument<DataComparisonObject, DataComparisonOptionGroup, DataSynchronizationOptionGroup> document;
                    try
                    {
                        document = OpenDocument(Compare(Container(), target));
                    }
                    finally
                    {
                        new PgSqlCommand("DROP TABLE same", sourceConnection).ExecuteNonQuery();
                    }
                    string[] Shown(string command, string group = CompareUI.DocumentCommandGroup)
                    {
                        ServiceManager.Commands.InvokeCommand(command, group, null);
                        return document.ShownObjects.Select(o => o.Source.Name).ToArray();
                    }
                    Assert.Equal(new[] { "item" }, Shown("ComparisonFilterDifferent"));
                    Assert.Equal(new[] { "same" }, Shown("ComparisonFilterEqual"));
                    Shown("ExcludeSelected", "Document");
                    Assert.Equal(new[] { "same" }, Shown("ComparisonFilterUnSelected"));
                    Assert.Equal(new[] { "item", "same" }, Shown("ComparisonFilterAll").OrderBy(n => n));
                });
        }
    }
}
