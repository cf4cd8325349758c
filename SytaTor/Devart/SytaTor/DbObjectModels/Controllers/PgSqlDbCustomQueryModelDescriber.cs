/*
 * Builds column models for a custom query from the provider's schema table. For each row it checks
 * the provider type code and builds a four-part name (Database, Schema, Table, Column) with one
 * shared converter. It fills in nullability, data type and default value, points the column back
 * at the query, and appends it to the query's Members. A row with an unrecognized type code stops
 * the loop with NotSupportedException.
 */
namespace Devart.SytaTor.DbObjectModels.Controllers
{
    using System;
    using System.Data;

    using Devart.Common;
    using Devart.Data.PostgreSql;
    using Devart.SytaTor.DbObjectModels.PostgreSql;
    using Devart.Shell;

    /// <summary>
    /// Describes custom queries
    /// </summary>
    public partial class PgSqlDbCustomQueryModelDescriber : DbCustomQueryModelDescriber
    {
        /// <summary>
        /// The converter and the data type helper are resolved from this container on each
        /// InitializeFromSchemaTable call.
        /// </summary>
        private Devart.Shell.IIocContainer _container;

        /// <summary>
        /// Initializes a new instance of <see cref="PgSqlDbCustomQueryModelDescriber"/>
        /// </summary>
        /// <param name="container"><see cref="Devart.Shell.IIocContainer"/>IoC container.</param>
        public PgSqlDbCustomQueryModelDescriber(Devart.Shell.IIocContainer container)
        {
            _container = container;
        }

        /// <summary>
        /// Initializes PostgreSQL custom query
        /// </summary>
        /// <param name="query"><see cref="Devart.SytaTor.DbObjectModels.DbCustomQueryModel"> object</see></param>
        /// <param name="schemaTable"><see cref="System.Data.DataTable">plain sql schema table</see></param>
        protected override void InitializeFromSchemaTable(DbCustomQueryModel query, DataTable schemaTable)
        {
            Devart.SytaTor.ISchemaObjectNameConverter converter = _container.Resolve<Devart.SytaTor.ISchemaObjectNameConverter>();
            // The same converter is handed to the type helper. The cast requires the container to
            // return a PgSqlDataTypeHelper; otherwise InvalidCastException is thrown before any
            // row is read.
            PgSqlDataTypeHelper typeHelper = (PgSqlDataTypeHelper)_container.Resolve<Devart.SytaTor.IDataTypeHelper>(converter);

            foreach (DataRow row in schemaTable.Rows)
            {
                // Field<int> throws on a DBNull value, so every schema row needs a provider type
                // code.
                if(IsSupportedProviderType(row.Field<int>(SchemaTableColumn.ProviderType)))
                {
                    var modelName = new Devart.SytaTor.DbObjectModels.ObjectModelName(converter);
                    modelName.Parts.Add("Database", row.Field<string>("BaseCatalogName"));
                    modelName.Parts.Add("Schema", row.Field<string>(SchemaTableColumn.BaseSchemaName));
                    modelName.Parts.Add("Table", row.Field<string>(SchemaTableColumn.BaseTableName));

                    string columnName = row.Field<string>(SchemaTableColumn.BaseColumnName);

                    // Fallback example: with BaseColumnName null or empty and ColumnName 'total',
                    // the Column part becomes 'total', so every column model gets a Column part.
                    if (string.IsNullOrEmpty(columnName))
                    {
                        columnName = row.Field<string>(SchemaTableColumn.ColumnName);
                    }

                    modelName.Parts.Add("Column", columnName);

                    Devart.SytaTor.DbObjectModels.ColumnModel column = new PgSqlColumnModel(modelName, query.Location);
                    column.Nullable = row.Field<bool>(SchemaTableColumn.AllowDBNull);
                    column.DataType = GetDataType(typeHelper, row);
                    column.DefaultValue = row.Field<string>("DefaultValue");
                    column.Parent = new Devart.SytaTor.DbObjectModels.DbObjectReference() { Object = query }; 

                    query.Members.Add(column);
                }
                else
                {
                    // Columns already added for earlier rows remain in query.Members when this
                    // exception leaves the method.
                    throw new NotSupportedException(string.Format("The data type with code '{0}' is not supported.", row.Field<int>(SchemaTableColumn.ProviderType)));
                }
            }
        }

        /// <summary>
        /// Accepts a code only when it equals a declared member value of PgSqlType or of
        /// PgSqlArrayType, because Enum.IsDefined matches exact values.
        /// </summary>
        private static bool IsSupportedProviderType(int providerType)
        {
            return Enum.IsDefined(typeof(Devart.Data.PostgreSql.PgSqlType), providerType) ||
                Enum.IsDefined(typeof(Devart.SytaTor.DbObjectModels.PostgreSql.PgSqlArrayType), providerType);
        }
    }
}
