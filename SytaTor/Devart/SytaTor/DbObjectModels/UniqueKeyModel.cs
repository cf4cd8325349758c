/*
 * Models a primary or unique key, flagging whether it is primary or has a system-given name; its
 * columns are filtered from the inherited references.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Devart.SytaTor.DbObjectModels
{
	/// <summary>
	/// A primary or unique key; its columns are its references described "TargetColumns".
	/// </summary>
	public class UniqueKeyModel : DbObjectModel, IDbSystemNamedObject
	{
		private bool isPrimary;
		private bool isSystemNamed;

		public UniqueKeyModel(ObjectModelName modelName, ILocation location)
			: base(modelName, DbObjectType.UniqueKey, location)
		{
		}

		public bool IsPrimary
		{
			get { return isPrimary; }
			set { isPrimary = value; }
		}

		public bool IsSystemNamed
		{
			get { return isSystemNamed; }
			set { isSystemNamed = value; }
		}

		public IEnumerable<IDbObjectReference> Columns
		{
			// Matches the description exactly and case-sensitively, and the filter runs again on
			// each enumeration, so references added later show up.
			get { return references.Where(r => string.Equals(r.Description, "TargetColumns", StringComparison.Ordinal)); }
		}
	}
}
