namespace Devart.SytaTor.DbObjectModels.PostgreSql
{
    /// <summary>
    /// Represents an object model that holds an information about PostgreSql rule containing the object properties and methods.
    /// </summary>
    public class PgSqlRuleModel : SourceObjectModel
    {
        /// <summary>
        /// Gets or sets the target.
        /// </summary>
        public IDbObjectReference Target
        {
            // The rule's target is stored under the "TargetObject" reference key, so setting it
            // replaces any earlier target.
            get { return references["TargetObject"]; }
            set { references["TargetObject"] = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PgSqlRuleModel" /> class.
        /// </summary>
        /// <param name="modelName">The model name.</param>
        /// <param name="location">The location.</param>
        public PgSqlRuleModel(ObjectModelName modelName, ILocation location)
            : base(modelName, DbObjectType.Rule, location)
        {
        }
    }
}
