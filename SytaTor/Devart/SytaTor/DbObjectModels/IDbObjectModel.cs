using System.Collections.Generic;

namespace Devart.SytaTor.DbObjectModels
{
	/// <summary>
	/// An object of a database as the describer reads it: its name and kind, its parent, its
	/// members (a table's columns, keys, indexes), its references to other objects and the
	/// objects that depend on it (a table's triggers and rules).
	/// </summary>
	public interface IDbObjectModel
	{
		string Name { get; set; }
		DbObjectType Type { get; }

		/// <summary>
		/// Tells the object apart from every other object of the same database.
		/// </summary>
		string UID { get; set; }

		IDbObjectReference Parent { get; set; }
		ObjectModelName ModelName { get; }
		ILocation Location { get; }
		MemberCollection Members { get; }
		IEnumerable<IDbObjectReference> References { get; }

		void AddReference(IDbObjectReference reference);
		void AddDependency(IDbObjectModel model);
		IList<IDbObjectModel> GetDependencies(DbObjectType type);
	}
}
