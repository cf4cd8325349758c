using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;

namespace Devart.SytaTor.DbObjectModels
{
	/// <summary>
	/// The object models that belong to one object (the columns, keys and indexes of a table).
	/// </summary>
	public class MemberCollection : Collection<IDbObjectModel>
	{
		public IList<IDbObjectModel> GetMembersOfType(DbObjectType type)
		{
			return this.Where(m => m.Type.Contains(type)).ToList();
		}
	}
}
