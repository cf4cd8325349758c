using System.Collections.Generic;

namespace Devart.SytaTor.DbObjectModels
{
	/// <summary>
	/// A reference from one object model to another: by type, name and parent chain until it is
	/// resolved, then also by the object itself. Description tells the reference's role
	/// ("TargetColumns", "TargetObject", ...).
	/// </summary>
	public interface IDbObjectReference
	{
		IDbObjectModel Object { get; set; }
		DbObjectType Type { get; set; }
		string Name { get; set; }
		string Description { get; set; }
		IDbObjectReference Parent { get; set; }

		/// <summary>
		/// The names from the outermost parent down to this reference.
		/// </summary>
		IList<string> GetFullName();
	}
}
