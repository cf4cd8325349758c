/*
 * Builds a table in the fixture's PostgreSQL database, describes the whole database through the
 * PostgreSQL describer inside the running shell, and checks the resulting object models. The test
 * expects an item table with an id key and a price column to exist already, because the new line
 * table references it. It checks columns and their flags and types, and also that keys, indexes
 * and foreign keys point at the same model instances as the columns, which shows the binder has
 * linked them.
 */
using System.Collections.Generic;
using System.Linq;
using Devart.Data.PostgreSql;
using Devart.Shell;
using Devart.SytaTor;
using Devart.SytaTor.Compare.PostgreSql;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjectModels.PostgreSql;
using Devart.SytaTor.Repository;
using Devart.SytaTor.Repository.Describe;
using Xunit;

namespace SytaTor.Tests
{
    [Collection("ServiceManager")]
    public class ModelsTests : IClassFixture<ProviderDatabase>
    {
        private readonly ProviderDatabase db;

        public ModelsTests(ProviderDatabase db) => this.db = db;

        /// <summary>
        /// The compare's describe of one side: the PostgreSQL container as the start fills it, the
        /// describer over the connection's commands, the binder; the connection made by the
        /// connection service in the running shell.
        /// </summary>
        [Fact]
        public void DescribesTablesKeysAndTypesOfADatabase()
        {
            // The table is created and its connection disposed before the shell runs, so the
            // describe below reads a schema that already includes it.
            using (PgSqlConnection connection = db.Open())
                new PgSqlCommand("CREATE TABLE line (id serial PRIMARY KEY, item_id int NOT NULL REFERENCES item(id), " +
                    "qty smallint CHECK (qty > 0), code varchar(20) UNIQUE, tags text[])", connection).ExecuteNonQuery();
            IList<IDbObjectModel> models = null;
            RunningShell.Run(() =>
            {
                IDataConnectionSupport support = RunningShell.Connect(db);
                IIocContainer container = ServiceManager.GetContainer(Devart.SytaTor.Constants.PgSqlProviderId);
                // The describe reads through the connection support made in the shell, together
                // with the provider container and the database name.
                var options = new RepositoryOptions { Connection = new ServerObjectSourceConnection(container, support, db.Name) };
                // Execute returns one flat list of models for the whole database, and the tables
                // are picked out of it below by UID.
                models = container.Resolve<ServerExecutor>().Execute(new PgSqlDataAsyncDescriber(container), options);
            });

            // The UID names database, schema and table in order; for a database named x this is
            // "Database[x].Schema[public].Table[line]".
            var line = (PgSqlTableModel)models.Single(m => m.UID == $"Database[{db.Name}].Schema[public].Table[line]");
            var item = (PgSqlTableModel)models.Single(m => m.UID == $"Database[{db.Name}].Schema[public].Table[item]");
            // The columns must come back in the order in which CREATE TABLE declared them.
            Assert.Equal(new[] { "id", "item_id", "qty", "code", "tags" }, line.Columns.Select(c => c.Name));
            var columns = line.Columns.Cast<PgSqlColumnModel>().ToDictionary(c => c.Name);
            Assert.True(columns["id"].IsPrimary && columns["id"].IsAutoIncrement && !columns["id"].Nullable);
            // The id column's type reads back as serial, the type it was declared with.
            Assert.Equal("serial", columns["id"].DataType.Object.ToString());
            Assert.True(columns["code"].IsUnique && columns["qty"].Nullable && !columns["item_id"].Nullable);
            Assert.Equal(20, ((PgSqlDataTypeModel)columns["code"].DataType.Object).Length);
            Assert.Equal("text[]", columns["tags"].DataType.Object.ToString());
            var price = (PgSqlDataTypeModel)((PgSqlColumnModel)item.Columns.Single(c => c.Name == "price")).DataType.Object;
            // The assertion expects item.price to have been declared with precision 10 and scale
            // 2.
            Assert.Equal(new int?[] { 10, 2 }, new[] { price.Precision, price.Scale });

            var primaryKey = line.Constraints.OfType<PgSqlUniqueKeyModel>().Single(k => k.IsPrimary);
            // Assert.Same requires the key's column reference to resolve to the very column model
            // in line.Columns, not to an equal copy.
            Assert.Same(columns["id"], primaryKey.Columns.Single().Object);
            // The primary index among the table's members must point back, through RelatedKey, to
            // the same primary key constraint.
            Assert.Same(primaryKey, line.Members.OfType<PgSqlIndexModel>().Single(i => i.IsPrimary).RelatedKey.Object);
            var foreignKey = line.Constraints.OfType<PgSqlForeignKeyModel>().Single();
            Assert.Same(columns["item_id"], foreignKey.Columns.Single().Object);
            // The foreign key on line must appear among the referenced item table's ForeignKey
            // dependencies.
            Assert.Contains(foreignKey, item.GetDependencies(DbObjectType.ForeignKey));
            // The check constraint carries the generated name line_qty_check, and its definition
            // text is compared exactly, including the doubled parentheses.
            Assert.Equal("CONSTRAINT line_qty_check CHECK ((qty > 0))", line.Constraints.OfType<PgSqlCheckConstraintModel>().Single().DefinitionText);
        }
    }
}
