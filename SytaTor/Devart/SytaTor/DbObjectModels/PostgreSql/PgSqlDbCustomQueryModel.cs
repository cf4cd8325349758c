using System;

namespace Devart.SytaTor.DbObjectModels.PostgreSql
{
    /// <summary>
    /// Represents an object that allows to work with custom records queries from the database.
    /// </summary>
    public class PgSqlDbCustomQueryModel : DbCustomQueryModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PgSqlDbCustomQueryModel" /> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="location">The location.</param>
        public PgSqlDbCustomQueryModel(ObjectModelName name, ServerLocation location)
            :
                base(name, location)
        {
        }

        /// <summary>
        /// Creates an executable query definition based on the query text.
        /// </summary>
        /// <returns>Query string.</returns>
        public override string GetQuery()
        {
            // The query text is wrapped in parentheses and aliased as t so it can stand as a
            // derived table in a FROM clause, because PostgreSQL requires an alias on every
            // subquery there.
            return String.Format("({0}) t", DefinitionText);
        }
    }
}
