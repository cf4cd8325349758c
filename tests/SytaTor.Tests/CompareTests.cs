using System.Linq;
using ComparisonServices;
using Devart.Data.PostgreSql;
using Devart.Shell;
using Devart.SytaTor;
using Constants = Devart.SytaTor.Constants;
using Devart.SytaTor.Compare;
using Devart.SytaTor.Compare.PostgreSql;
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

        private IDataComparison Compare(IIocContainer container, ProviderDatabase target)
        {
            IDataComparison comparison = container.Resolve<IComparisonService>().CreateDataComparison();
            comparison.SourceProvider = new PgSqlDatabaseMetadataProvider(source.Name, RunningShell.Connect(source));
            comparison.TargetProvider = new PgSqlDatabaseMetadataProvider(target.Name, RunningShell.Connect(target));
            comparison.Compare();
            return comparison;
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
                    Assert.Throws<System.InvalidOperationException>(() => comparison.Compare());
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
                    foreach (string create in new[] { "ADD FOREIGN KEY (item_id)", "CREATE INDEX line_item", "CREATE RULE line_keep" })
                        Assert.True(script.IndexOf(create) > insert, create);
                    Assert.DoesNotContain("line_pkey", script);
                });
        }

        /// <summary>
        /// The HTML report of a comparison names each side's database and host and gives the
        /// counts of each compared table.
        /// </summary>
        [Fact]
        public void HtmlReportShowsTheSidesAndTheCounts()
        {
            using (var target = new ProviderDatabase())
            using (PgSqlConnection sourceConnection = source.Open())
            using (PgSqlConnection targetConnection = target.Open())
                RunningShell.Run(() =>
                {
                    new PgSqlCommand("INSERT INTO item VALUES (3, 'three', 3, NULL)", targetConnection).ExecuteNonQuery();
                    var comparison = (DataComparison)Compare(Container(), target);
                    var output = new System.IO.MemoryStream();
                    new PgSqlDataReports.PgSqlHtmlReportRenderer(new ComparisonReportOptionGroup(), comparison, null, null).Render(output);

                    string html = System.Text.Encoding.UTF8.GetString(output.ToArray());
                    Assert.Contains($"<td>Database</td>\r\n                  <td>{target.Name}</td>", html);
                    Assert.Contains("<td>Host</td>", html);
                    Assert.Contains("<tr><td>public.item</td><td>0</td><td>1</td><td>0</td><td>2</td></tr>", html);
                });
        }

        /// <summary>
        /// A comparison document saved to a .dcomp file (without the password) opens through the
        /// document factory with its sides and options, connected through the saved connections
        /// (the connection service finds the sides' connections), and compares again.
        /// </summary>
        [Fact]
        public void ComparisonDocumentSavesToDcompAndOpensWithItsComparison()
        {
            using (var target = new ProviderDatabase())
            using (PgSqlConnection sourceConnection = source.Open())
            using (PgSqlConnection targetConnection = target.Open())
                RunningShell.Run(() =>
                {
                    new PgSqlCommand("INSERT INTO item VALUES (3, 'three', 3, NULL)", targetConnection).ExecuteNonQuery();
                    IIocContainer container = Container();
                    var comparison = (DataComparison)Compare(container, target);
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
    }
}
