namespace Devart.SytaTor.DbObjectModels.PostgreSql
{
    /// <summary>
    /// Represents an object model that holds an information about the PostgreSql function containing the object properties and methods.
    /// </summary>
    public class PgSqlFunctionModel : SourceObjectModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PgSqlFunctionModel" /> class.
        /// </summary>
        /// <param name="modelName">The model name.</param>
        /// <param name="location">The location.</param>
        public PgSqlFunctionModel(ObjectModelName modelName, ILocation location)
            : base(modelName, DbObjectType.Function, location)
        {
        }
    }
}
