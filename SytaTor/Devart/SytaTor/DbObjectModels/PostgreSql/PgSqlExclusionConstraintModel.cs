using System;
using System.Collections.Generic;
using System.Linq;

namespace Devart.SytaTor.DbObjectModels.PostgreSql
{
    /// <summary>
    /// Represents an object model that holds an information about PostgreSql exclusion constraint containing the object properties and methods.
    /// </summary>
    public class PgSqlExclusionConstraintModel : SourceObjectModel, IPgSqlConstraintPropertyProvider
    {
        /// <summary>
        /// These flags are held in plain fields rather than in the property bag, so only the
        /// definition text goes through the constraint interface.
        /// </summary>
        private bool deferrable;
        private bool deferred;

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
        /// Gets or sets the columns.
        /// </summary>
        public IEnumerable<IDbObjectReference> Columns
        {
            get
            {
                // Only references that are tagged "TargetColumns" and resolve to an object are
                // returned, so unresolved column references are skipped silently.
                return
                    references.Where(
                        reference => reference.Object != null && string.Equals(reference.Description, "TargetColumns", StringComparison.Ordinal));
            }
        }

        /// <summary>
        /// Gets or sets the target index.
        /// </summary>
        public IDbObjectReference TargetIndex
        {
            // The index is stored in the shared reference table under the "Index" key, which is
            // the same key the check and foreign key models use.
            get { return references["Index"]; }
            set { references["Index"] = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PgSqlExclusionConstraintModel" /> class.
        /// </summary>
        /// <param name="modelName">The model name.</param>
        /// <param name="location">The location.</param>
        public PgSqlExclusionConstraintModel(ObjectModelName modelName, ILocation location)
            : base(modelName, DbObjectType.ExclusionConstraint, location)
        {
        }

        #region IPgSqlConstraint Members

        /// <summary>
        /// The definition text is write-only through the interface and goes to the inherited
        /// DefinitionText, so population code can fill any constraint kind in the same way.
        /// </summary>
        string IPgSqlConstraintPropertyProvider.DefinitionText
        {
            get { return DefinitionText; }
            set { DefinitionText = value; }
        }      		
		
		#endregion
    }
}
