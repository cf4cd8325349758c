using System;
using System.Collections.Generic;
using System.Linq;

namespace Devart.SytaTor.DbObjectModels
{
	/// <summary>
	/// A foreign key: its own columns are its references described "FK_OwnColumn", the
	/// referenced table the one described "TargetObject".
	/// </summary>
	public class ForeignKeyModel : DbObjectModel
	{
		public ForeignKeyModel(ObjectModelName modelName, ILocation location)
			: base(modelName, DbObjectType.ForeignKey, location)
		{
		}

		public IEnumerable<IDbObjectReference> GetOwnColumns()
		{
			return references.Where(r => string.Equals(r.Description, "FK_OwnColumn", StringComparison.Ordinal));
		}
	}
}
