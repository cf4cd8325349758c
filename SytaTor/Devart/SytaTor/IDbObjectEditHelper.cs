using Devart.SytaTor.DbObjects;

namespace Devart.SytaTor
{
	/// <summary>
	/// Changes a database object on its server (the rename refactoring of ObjectRefactorRenameForm).
	/// </summary>
	public interface IDbObjectEditHelper
	{
		/// <summary>
		/// Renames the object and the code that refers to it, searching the dependencies in all
		/// databases when allDatabases is set.
		/// </summary>
		void RenameObject(DbObject dbObject, string newName, bool preview, bool allDatabases);
	}
}
