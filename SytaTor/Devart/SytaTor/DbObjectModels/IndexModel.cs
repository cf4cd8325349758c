using System;
using System.Collections.Generic;
using System.Linq;

namespace Devart.SytaTor.DbObjectModels
{
	/// <summary>
	/// An index of a table; its columns are its references described "TargetColumns".
	/// </summary>
	public class IndexModel : DbObjectModel, IIndexModel
	{
		private bool isUnique;

		public IndexModel(ObjectModelName modelName, ILocation location)
			: base(modelName, DbObjectType.Index, location)
		{
		}

		public bool IsUnique
		{
			get { return isUnique; }
			set { isUnique = value; }
		}

		public IEnumerable<IDbObjectReference> Columns
		{
			get { return references.Where(r => string.Equals(r.Description, "TargetColumns", StringComparison.Ordinal)); }
		}

		/// <summary>
		/// The index's name with its schema.
		/// </summary>
		public string FullName
		{
			get { return ModelName.ValidFullName; }
		}

		/// <summary>
		/// The reference kept under a name (as "Index_RelatedKey"); null when there is none.
		/// </summary>
		public IDbObjectReference GetReference(string name)
		{
			return references[name];
		}
	}
}
