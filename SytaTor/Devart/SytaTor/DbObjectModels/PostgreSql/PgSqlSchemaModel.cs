namespace Devart.SytaTor.DbObjectModels.PostgreSql
{
    /// <summary>
    /// Represents an object model that holds an information about PostgreSql schema containing the object properties and methods.
    /// </summary>
    public class PgSqlSchemaModel : RootObjectModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PgSqlSchemaModel" /> class.
        /// </summary>
        /// <param name="modelName">The model name.</param>
        /// <param name="location">The location.</param>
        public PgSqlSchemaModel(ObjectModelName modelName, ILocation location)
            : base(modelName, DbObjectType.Schema, location)
        {
        }
    }
}
