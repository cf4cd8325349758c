namespace Devart.SytaTor.DbObjectModels
{
	/// <summary>
	/// An object that holds others of the database: the database itself, a schema.
	/// </summary>
	public class RootObjectModel : DbObjectModel
	{
		public RootObjectModel(ObjectModelName modelName, DbObjectType type, ILocation location)
			: base(modelName, type, location)
		{
		}
	}
}
