/*
 * Models a whole database as a root object whose type is Database, with nothing added.
 */
namespace Devart.SytaTor.DbObjectModels
{
	/// <summary>
	/// The database described.
	/// </summary>
	public class DatabaseModel : RootObjectModel
	{
		public DatabaseModel(ObjectModelName modelName, ILocation location)
			: base(modelName, DbObjectType.Database, location)
		{
		}
	}
}
