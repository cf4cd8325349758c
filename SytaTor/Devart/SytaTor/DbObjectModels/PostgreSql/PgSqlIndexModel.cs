using Devart.SytaTor.DbObjectModels.Serialize;

namespace Devart.SytaTor.DbObjectModels.PostgreSql
{
    /// <summary>
    /// Represents an object model that holds an information about PostgreSql index containing the object properties and methods.
    /// </summary>
    public class PgSqlIndexModel : IndexModel, ISourceObject
    {
        /// <summary>
        /// Definition text property id.
        /// </summary>
        public const byte DefinitionTextProperty = 5;

        /// <summary>
        /// The primary flag and DefinitionText below are both snapshot serialized.
        /// </summary>
        private bool isPrimary;

        /// <summary>
        /// Gets or sets the value that indicates whether this instance is primary.
        /// </summary>
        [SnapshotSerializable]
        public bool IsPrimary
        {
            get { return isPrimary; }
            set { isPrimary = value; }
        }

        /// <summary>
        /// Gets or sets the related key.
        /// </summary>
        public IDbObjectReference RelatedKey
        {
            // The related key uses its own "Index_RelatedKey" reference slot, which is separate
            // from the "Index" key that constraints use.
            get { return references["Index_RelatedKey"]; }
            set { references["Index_RelatedKey"] = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PgSqlIndexModel" /> class.
        /// </summary>
        /// <param name="modelName">The model name.</param>
        /// <param name="location">The location.</param>
        public PgSqlIndexModel(ObjectModelName modelName, ILocation location)
            : base(modelName, location)
        {
        }

        /// <summary>
        /// Gets or sets the definition text.
        /// </summary>
        [SnapshotSerializable]
        public string DefinitionText
        {
            // Property id 5 is the slot for index definition text. This property also satisfies
            // ISourceObject.
            get { return Properties.GetProperty<string>(DefinitionTextProperty); }
            set { Properties.SetProperty(DefinitionTextProperty, value); }
        }
    }
}
