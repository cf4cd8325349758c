using Devart.SytaTor.DbObjectModels.Serialize;

namespace Devart.SytaTor.DbObjectModels.PostgreSql
{
    /// <summary>
    /// Represents an object model that holds an information about PostgreSql column containing the object properties and methods.
    /// </summary>
    public class PgSqlColumnModel : ColumnModel
    {
        /// <summary>
        /// Position is snapshot serialized together with the column, so changing it shows up as a
        /// difference between snapshots.
        /// </summary>
        private int position;

        /// <summary>
        /// Gets or sets the position.
        /// </summary>
        /// <value>The position.</value>
        [SnapshotSerializable]
        public int Position
        {
            get { return position; }
            set { position = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PgSqlColumnModel" /> class.
        /// </summary>
        /// <param name="modelName">The model name.</param>
        /// <param name="location">The location.</param>
        public PgSqlColumnModel(ObjectModelName modelName, ILocation location)
            : base(modelName, location)
        {
        }
    }
}
