namespace Devart.SytaTor.DbObjectModels
{
	/// <summary>
	/// A check constraint of a table.
	/// </summary>
	public class CheckConstraintModel : DbObjectModel
	{
		public CheckConstraintModel(ObjectModelName modelName, ILocation location)
			: base(modelName, DbObjectType.CheckConstraint, location)
		{
		}
	}
}
