using System;
using System.Collections.Generic;
using System.Linq;
using Devart.SytaTor.DbObjectModels.Serialize;

namespace Devart.SytaTor.DbObjectModels.PostgreSql
{
    /// <summary>
    /// Check constraint object.
    /// </summary>
    public class PgSqlCheckConstraintModel : CheckConstraintModel, IDbSystemNamedObject, IPgSqlConstraintPropertyProvider
    {
        /// <summary>
        /// Definition text property id.
        /// </summary>
        public const byte DefinitionTextProperty = 3;

        /// <summary>
        /// Unlike the fields below, IsSystemNamed has no SnapshotSerializable attribute, so it is
        /// left out of snapshots.
        /// </summary>
        private bool isSystemNamed;
        private bool deferrable;
        private bool deferred;
        /// <summary>
        /// Initializes a new instance of the <see cref="PgSqlCheckConstraintModel" /> class.
        /// </summary>
        /// <param name="modelName">The model name.</param>
        /// <param name="location">The location.</param>
        public PgSqlCheckConstraintModel(ObjectModelName modelName, ILocation location)
            : base(modelName, location)
        {
        }

        /// <summary>
        /// Gets or sets the value that indicates whether this constraints is system named.
        /// </summary>
        public bool IsSystemNamed
        {
            get { return isSystemNamed; }
            set { isSystemNamed = value; }
        }

        /// <summary>
        /// Gets or sets the value that indicates whether this constraint is deferrable.
        /// </summary>
        public bool Deferrable
        {
            get { return deferrable; }
            set { deferrable = value; }
        }

        /// <summary>
        /// Gets or sets the value that indicates whether this constraint is deferred.
        /// </summary>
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
        /// Gets or sets the columns.
        /// </summary>
        public IEnumerable<IDbObjectReference> Columns 
        {
            get
            {
                // Only resolved references tagged "TargetColumns" are yielded. The result is lazy,
                // so it reflects the reference table at the time it is enumerated.
                return
                    references.Where(
                        reference => reference.Object != null && string.Equals(reference.Description, "TargetColumns", StringComparison.Ordinal));
            } 
        }
		
		#region IPgSqlConstraint Members

        /// <summary>
        /// Gets or sets the definition text.
        /// </summary>
        [SnapshotSerializable]
        public string DefinitionText
        {
            // The text is kept in the property bag under id 3. That id must not clash with ids
            // used by the base class.
            get { return Properties.GetProperty<string>(DefinitionTextProperty); }
            set { Properties.SetProperty(DefinitionTextProperty, value); }
        }			
		
		#endregion
    }
}
