using Devart.SytaTor.DbObjectModels.Serialize;

namespace Devart.SytaTor.DbObjectModels.PostgreSql
{
    /// <summary>
    /// Represents an object model that holds an information about PostgreSql trigger containing the object properties and methods.
    /// </summary>
    public class PgSqlTriggerModel : TriggerModel
    {
        private TriggerFireMode fireMode;
        private bool isConstraintTrigger;
        private bool deferrable;
        private bool initialyDeferred;

        /// <summary>
        /// Gets or sets the fire mode.
        /// </summary>
        public TriggerFireMode FireMode
        {
            get { return fireMode; }
            set
            {
                fireMode = value;
                // Enabled is derived here so it stays in step with the fire mode, and only
                // Disabled turns it off. Setting Enabled directly afterwards can make the two
                // disagree.
                Enabled = fireMode != TriggerFireMode.Disabled;
            }
        }
         
        /// <summary>
        /// Gets or sets the value that indicates whether this instance is contrainct trigger.
        /// </summary>
        [SnapshotSerializable]
        public bool IsConstraintTrigger
        {
            // This and the two flags below carry SnapshotSerializable, so renaming them affects
            // the stored snapshots.
            get { return isConstraintTrigger; }
            set { isConstraintTrigger = value; }
        }

        /// <summary>
        /// Gets or sets the value that indicates whether this instance is deferrable.
        /// </summary>
        [SnapshotSerializable]
        public bool Deferrable
        {
            get { return deferrable; }
            set { deferrable = value; }
        }

        /// <summary>
        /// Gets or sets the value that indicates whether this instance is initially deferred.
        /// </summary>
        [SnapshotSerializable]
        public bool InitialyDeferred
        {
            get { return initialyDeferred; }
            set { initialyDeferred = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PgSqlTriggerModel" /> class.
        /// </summary>
        /// <param name="modelName">The model name.</param>
        /// <param name="location">The location.</param>
        public PgSqlTriggerModel(ObjectModelName modelName, ILocation location) 
            : base(modelName, location)
        {
        }
    }
}
