namespace Devart.SytaTor.DbObjectModels.PostgreSql
{
    /// <summary>
    /// Represents an object model that holds an information about PostgreSql database containing the object properties and methods.
    /// </summary>
    public class PgSqlDatabaseModel : DatabaseModel
    {
        private string owner;
        private bool template;
        /// <summary>
        /// Encoding is held as a bool here, not as an encoding name.
        /// </summary>
        private bool encoding;
        private string collationOrder;
        private string characterClassification;
        private string tableSpace;
        /// <summary>
        /// The connection limit is a plain int, and its default is set in the constructor.
        /// </summary>
        private int connectionLimit;

        /// <summary>
        /// Gets or sets the owner.
        /// </summary>
        /// <value>The owner.</value>
        public string Owner
        {
            get { return owner; }
            set { owner = value; }
        }

        /// <summary>
        /// Gets or sets the template.
        /// </summary>
        /// <value>The template.</value>
        public bool Template
        {
            get { return template; }
            set { template = value; }
        }

        /// <summary>
        /// Gets or sets the encoding.
        /// </summary>
        /// <value>The encoding.</value>
        public bool Encoding
        {
            get { return encoding; }
            set { encoding = value; }
        }

        /// <summary>
        /// Gets or sets the collation order.
        /// </summary>
        /// <value>The collation order.</value>
        public string CollationOrder
        {
            get { return collationOrder; }
            set { collationOrder = value; }
        }

        /// <summary>
        /// Gets or sets the character classification.
        /// </summary>
        /// <value>The character classification.</value>
        public string CharacterClassification
        {
            get { return characterClassification; }
            set { characterClassification = value; }
        }

        /// <summary>
        /// Gets or sets the table space.
        /// </summary>
        /// <value>The table space.</value>
        public string TableSpace
        {
            get { return tableSpace; }
            set { tableSpace = value; }
        }

        /// <summary>
        /// Gets or sets the connection limit.
        /// </summary>
        /// <value>The connection limit.</value>
        public int ConnectionLimit
        {
            get { return connectionLimit; }
            set { connectionLimit = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PgSqlDatabaseModel" /> class.
        /// </summary>
        /// <param name="modelName">The model name.</param>
        /// <param name="location">The location.</param>
        public PgSqlDatabaseModel(ObjectModelName modelName, Devart.SytaTor.ILocation location)
            : base(modelName, location)
        {
            // The default is -1, which PostgreSQL treats as no connection limit, so a new model
            // does not imply a limit of zero.
            ConnectionLimit = -1;
        }
    }
}
