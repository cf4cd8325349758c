using System.Collections.Generic;
using Devart.SytaTor.DbObjectModels.Serialize;

namespace Devart.SytaTor.DbObjectModels.PostgreSql
{
    /// <summary>
    /// Foreign key object.
    /// </summary>
    public class PgSqlForeignKeyModel : ForeignKeyModel, IPgSqlConstraintPropertyProvider
    {
        /// <summary>
        /// Definition text property id.
        /// </summary>
        public const byte DefinitionTextProperty = 2;

        /// <summary>
        /// Unlike the exclusion and check constraints, these flags are snapshot serialized for
        /// foreign keys.
        /// </summary>
        private bool deferrable;
        private bool deferred;

        /// <summary>
        /// Initializes a new instance of the <see cref="PgSqlForeignKeyModel" /> class.
        /// </summary>
        /// <param name="modelName">The model name.</param>
        /// <param name="location">The location.</param>
        public PgSqlForeignKeyModel(ObjectModelName modelName, ILocation location)
            : base(modelName, location)
        {
        }

        /// <summary>
        /// Gets or sets a value indicating whether this key is deferrable.
        /// </summary>
        [SnapshotSerializable]
        public bool Deferrable
        {
            get { return deferrable; }
            set { deferrable = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this key is deferred.
        /// </summary>
        [SnapshotSerializable]
        public bool Deferred
        {
            get { return deferred; }
            set { deferred = value; }
        }

        /// <summary>
        /// Gets or sets the target index.
        /// </summary>
        public IDbObjectReference TargetIndex
        {
            get { return references["Index"]; }
            set { references["Index"] = value; }
        }

        /// <summary>
        /// Gets the columns.
        /// </summary>
        public IEnumerable<IDbObjectReference> Columns
        {
            // Columns come from the base class's own-column lookup rather than from filtering on
            // the "TargetColumns" tag.
            get { return GetOwnColumns(); }
        }

		#region IPgSqlConstraint Members
        /// <summary>
        /// Gets or sets the definition text.
        /// </summary>
        [SnapshotSerializable]
        public string DefinitionText
        {
            // The definition text uses property id 2 here, while the check constraint uses 3 and
            // the index uses 5. The ids are per class and must stay stable for stored properties.
            get { return Properties.GetProperty<string>(DefinitionTextProperty); }
            set { Properties.SetProperty(DefinitionTextProperty, value); }
        }
		#endregion
    }
}
