/*
 * Serves schema metadata for a SQL connection: the base factory is built from an XML resource
 * embedded in this assembly, and GetSchema answers the two foreign-key collections through
 * CatalogUtils while passing any other collection to the native connection inside the internal
 * connection.
 */
using System.Data;
using System.Data.Common;
using System.Reflection;
using JallaRel.Common;

namespace JallaRel.SqlDirect
{
    class SqlMetaDataFactory : DbMetaDataFactory
    {
        public SqlMetaDataFactory(string productVersion, string targetSqlSyntax)
            : base(GetDataSourceInformationResourceStream(), productVersion, targetSqlSyntax)
        {
        }

        public override DataTable GetSchema(DbConnection connection, DbConnectionInternal internalConnection, string collectionName, string[] restrictions)
        {
            // The connection check runs before any collection is chosen, so it covers every
            // branch.
            Utils.CheckConnectionOpen(connection);

            if (Utils.Compare(collectionName, "ForeignKeys"))
            {
                // Casting through object throws InvalidCastException if the connection is not a
                // SqlConnection.
                return CatalogUtils.GetForeignKeys((SqlConnection)(object)connection, restrictions);
            }
            else if (Utils.Compare(collectionName, "ForeignKeyColumns"))
            {
                return CatalogUtils.GetForeignKeyColumns((SqlConnection)(object)connection, restrictions);
            }
            else
            {
                SqlConnectionInternal sqlConnection = (SqlConnectionInternal)(object)internalConnection;

                return sqlConnection.NativeConnection.GetSchema(collectionName, restrictions);
            }
        }

        static private System.IO.Stream GetDataSourceInformationResourceStream()
        {
            // The name must match the embedded resource exactly; otherwise this returns null.
            System.IO.Stream returnValue = Assembly.GetExecutingAssembly().GetManifestResourceStream("JallaRel.SqlDirectMetaData.xml");

            return returnValue;
        }
    }
}
