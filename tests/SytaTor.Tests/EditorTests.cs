using System;
using System.Collections;
using System.Data;
using Devart.Data.PostgreSql;
using Devart.Shell;
using Devart.SytaTor;
using Constants = Devart.SytaTor.Constants;
using Devart.SytaTor.DataEditor;
using Devart.SytaTor.DbObjectModels.Controllers.PostgreSql;
using DevExpress.XtraEditors.Repository;
using Xunit;

namespace SytaTor.Tests
{
    [Collection("ServiceManager")]
    public class EditorTests : IClassFixture<ProviderDatabase>
    {
        private readonly ProviderDatabase db;

        public EditorTests(ProviderDatabase db) => this.db = db;

        /// <summary>
        /// A table read from the server gets its editors from the adapter that 006's registration
        /// puts in the provider's container: bits show as a bit string, an edited date goes back as
        /// a provider timestamp, text gets the LOB editor.
        /// </summary>
        [Fact]
        public void DataEditorAdapterShowsBitsAndConvertsDates()
        {
            var root = new DefaultIocContainer();
            new Devart.SytaTor.DataEditor.PostgreSql.IocModuleRegistration().Register(root.CreateContainer(Constants.PgSqlProviderId));
            DataEditorTableAdapter adapter = root[Constants.PgSqlProviderId].Resolve<DataEditorTableAdapter>();
            using (PgSqlConnection connection = db.Open())
            {
                var table = new PgSqlDataTable("SELECT B'101'::bit(3) AS bits, DATE '2020-01-02' AS day, name FROM item WHERE id = 1", connection);
                table.Fill();
                adapter.PrepareTable(table);

                Assert.IsType<BitArray>(table.Rows[0]["bits"]);
                var bits = (RepositoryItem)table.Columns["bits"].ExtendedProperties["Editor"];
                Assert.Equal("101", bits.GetDisplayText(table.Rows[0]["bits"]));
                object day = adapter.ConvertToProviderValue(table.Columns["day"], new DateTime(2021, 5, 6));
                Assert.Equal(new DateTime(2021, 5, 6), Assert.IsType<PgSqlTimeStamp>(day).Value);
                Assert.IsType<RepositoryItemClobEdit>(table.Columns["name"].ExtendedProperties["Editor"]);
                Assert.False(adapter.CheckIfColumnCanBeFiltered(typeof(BitArray)));
            }
        }

        /// <summary>
        /// The synchronization script in a transaction: BEGIN, commented statements ended by ";",
        /// a blank line before COMMIT.
        /// </summary>
        [Fact]
        public void ScriptBuilderWritesTransactionScript()
        {
            IScriptBuilder script = new PgSqlScriptBuilder(new DefaultIocContainer());
            script.StartTransaction();
            script.ProcessComment("Inserting 1 record into public.item");
            script.ProcessCustomStatement("INSERT INTO public.item(id) VALUES (3)", 1);
            script.Commit();
            Assert.Equal("BEGIN;\n-- Inserting 1 record into public.item\nINSERT INTO public.item(id) VALUES (3);\n\nCOMMIT;\n",
                script.Output.ToString().Replace("\r\n", "\n"));
        }
    }
}
